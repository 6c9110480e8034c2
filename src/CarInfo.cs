/*
 * Describes one car and its weapons in a form that XmlSerializer can read and write; fields marked
 * XmlIgnore are editor or runtime state and are not saved. The copy constructor makes a deep copy
 * of the weapon array, while AddWeapon and RemoveWeapon rebuild the array and update weaponCount.
 * tkWeapon stores its price and power tables as comma-separated strings and parses them on each
 * read of prices or powers, which callers index by currentlevel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

 [XmlRootAttribute("CarInfo")]
    public class CarInfo 
    {
    [XmlElement("carname")]
    public string carname;
    [XmlElement("Weapons")]
    public tkWeapon[] weapon;
    [XmlElement("maxSpeed")]
    public int maxSpeed;
    [XmlElement("armor")]
    public int armor;
    [XmlElement("unlocked")]
    public bool IsUnlocked;
    [XmlElement("price")]
    public int price;

    [XmlIgnore]
    public bool IsFolderOut;
    
    [XmlIgnore]
    public int weaponCount; 


    /// <summary>
    /// XmlSerializer calls this constructor, so these are the values for elements missing from the
    /// XML; weapon stays null and maxSpeed stays 0.
    /// </summary>
    public CarInfo()
    {
        carname = string.Empty ;
        weapon = null;
        IsUnlocked = false;
        price = 100000;
        IsFolderOut = true;
        armor = 10000;
    }

    public CarInfo(CarInfo car)
    {
        // A null source gives the same values as the parameterless constructor; maxSpeed and
        // weaponCount are not copied and stay 0.
        if (car != null)
        {
            carname = car.carname;
            if (car.weapon != null)
            {
                weapon = new tkWeapon[car.weapon.Length];
                for (int i = 0; i < car.weapon.Length; i++)
                {
                    // Each weapon is copied, so changing the copy's weapons leaves the source
                    // car's weapons untouched.
                    weapon[i] = new tkWeapon(car.weapon[i]);
                }
            }
            else
            {
                weapon = null;
            }        
            IsUnlocked = car.IsUnlocked;
            price = car.price;
            IsFolderOut = car.IsFolderOut;
            armor = car.armor;
        }
        else
        {
            carname = string.Empty;
            weapon = null;
            IsUnlocked = false;
            price = 100000;
            IsFolderOut = true;
            armor = 10000;
        }
    }

    /// <summary>
    /// ToList throws on a null array, so weapon must be set first, as InitEmptyCar does.
    /// </summary>
    public void AddWeapon(){
        tkWeapon item = new tkWeapon();
        List<tkWeapon> items = weapon.ToList();
        items.Add(item);
        weapon = items.ToArray();
        // weaponCount is not saved and is set only here and in RemoveWeapon, so after loading it
        // reads 0 until one of them runs.
        weaponCount = weapon.Length;
    }

    public void InitEmptyCar(){
        weapon = new tkWeapon[0];
        AddWeapon ();
        carname = "BatMobile1";
        IsUnlocked = false;
        price = 100000;
        maxSpeed = 100;
        armor = 10000;
    }

    /// <summary>
    /// An index outside the array makes RemoveAt throw ArgumentOutOfRangeException.
    /// </summary>
    public void RemoveWeapon(int index){
        List<tkWeapon> items = weapon.ToList();
        items.RemoveAt(index);
        weapon = items.ToArray();
        weaponCount = weapon.Length;
    }
}
 [XmlRootAttribute("Weapon")]
 public class tkWeapon 
    {   
    [XmlElement("name")]
    public string name = "Minigun";
    [XmlElement("isunlocked")]
    public bool IsUnlocked = false;
    [XmlElement("prices")]
    public string strPrice = "10,20,30,40,50,60,70,80,90,100";
    [XmlElement("currentlevel")]
    public int currentlevel = 0;
    [XmlElement("power")]
    public string strPower ="10,20,30,40,50,60,70,80,90,100";
    [XmlElement("rateoffire")]
    public int rateOfFire = 4;
    [XmlElement("ammoCapacity")]
    public int ammoCapacity = 4;
    [XmlElement("reloadTime")]
    public int reloadTime = 4;
    [XmlIgnore]
    public bool IsFolderOut ;

    /// <summary>
    /// Runs after the field initializers, so a new or deserialized weapon without a name element
    /// gets an empty name rather than Minigun.
    /// </summary>
    public tkWeapon (){
        name = string.Empty ;
        strPrice =  "10,20,30,40,50,60,70,80,90,100" ;
        currentlevel = 0;
        strPower =  "10,20,30,40,50,60,70,80,90,100" ;
        IsFolderOut = true;
        IsUnlocked = false;
   }

   /// <summary>
   /// Copies every serialized field plus IsFolderOut; a null tk throws.
   /// </summary>
   public tkWeapon (tkWeapon tk){
        name = tk.name;
        strPrice = tk.strPrice;
        currentlevel = tk.currentlevel;
        strPower = tk.strPower ;
        IsFolderOut = tk.IsFolderOut;
        IsUnlocked = tk.IsUnlocked;
        rateOfFire = tk.rateOfFire;
        ammoCapacity = tk.ammoCapacity;
        reloadTime = tk.reloadTime;
   }


   [XmlIgnore]
   public int[] prices{
       
       // Builds a new array on each read; an empty or non-numeric item, such as one left by a
       // trailing comma, makes Convert.ToInt32 throw FormatException.
       get{
           string sep = ",";    
           return strPrice
.Split(sep.ToCharArray())
.Select(n => Convert.ToInt32(n))
.ToArray(); 
       }

   }

      [XmlIgnore]
      public int[] powers{
       
       get{
           string sep = ",";    
           return strPower
.Split(sep.ToCharArray())
.Select(n => Convert.ToInt32(n))
.ToArray(); 
       }

   }

   /// <summary>
   /// Level 9 is the last index of the ten-value default tables, so the level stops there.
   /// </summary>
   public void IncreasePower(){
         if(currentlevel < 9){
            currentlevel ++;
         }
   }
}
