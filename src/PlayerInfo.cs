/*
 * Root of the saved player data: single-mode levels, endless level groups and cars, written by
 * XmlSerializer to a file or to PlayerPrefs. The Add and Remove helpers rebuild each array and
 * keep the matching count in step, while the counts, the selection indexes and endlessCarInfo are
 * not saved. BuildEndlessCarInfo derives endlessCarInfo from carInfo, and selectedCarIndex indexes
 * whichever of the two lists the game mode uses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

[XmlRootAttribute("PlayerInfo")]
public class PlayerInfo
{
    public PlayerInfo ()
    {
        
    }

    [XmlElement("singlelevels")]
    public Level[] singlelevel{ get; set;}
    [XmlElement("endlesslevels")]
    public endlessLevel[] endlessLevels{ get; set;}
    
    [XmlIgnore]
    public int singlelevelCount; 
    [XmlIgnore]
    public int endlessLevelsCount; 

    [XmlIgnore]
    public bool IsFolderOut = false;

    [XmlIgnore]
    public int selectedSingleLevelIndex ;
    [XmlIgnore]
    public int selectedEndlessLevelIndex ;
    [XmlIgnore]
    public int selectedCarIndex ;

    [XmlElement("carinfo")]
    public CarInfo[] carInfo;

    [XmlIgnore]
    public CarInfo[] endlessCarInfo;
        
    public void RemoveEndlessLevels(int index){
        List<endlessLevel> levels = endlessLevels.ToList();
        levels.RemoveAt(index);
        endlessLevels = levels.ToArray();
        endlessLevelsCount = endlessLevels.Length;
    }   
    
    public void RemoveSinglelevel(int index){
        List<Level> levels = singlelevel.ToList();
        levels.RemoveAt(index);
        singlelevel = levels.ToArray();
        singlelevelCount = singlelevel.Length;
    }   

    /// <summary>
    /// endlessLevels must not be null. InitEmptyEndlessLevel runs after the add, which still works
    /// because the list holds the same object.
    /// </summary>
    public void AddEndlessLevels(){
        endlessLevel level = new endlessLevel ();
        List<endlessLevel> levels = endlessLevels.ToList();
        levels.Add(level);
        level.InitEmptyEndlessLevel ();
        endlessLevels = levels.ToArray();
        endlessLevelsCount = endlessLevels.Length;
    } 
    public void Addsinglelevel(){
        Level level = new Level ();
        List<Level> levels = singlelevel.ToList();
        levels.Add(level);
        level.InitEmptyLevel ();
        singlelevel = levels.ToArray();
        singlelevelCount = singlelevel.Length;
    } 

    public void InitEndlessEmptyLevel(){
        endlessLevels = new endlessLevel[0];
        AddEndlessLevels ();
    }

     public void InitSingleEmptyLevel(){
        singlelevel = new Level[0];
        Addsinglelevel ();
    }

    /// <summary>
    /// carInfo has no count field to update, unlike the other arrays.
    /// </summary>
    public void RemoveCarInfo(int index){
        List<CarInfo> cars = carInfo.ToList();
        cars.RemoveAt(index);
        carInfo = cars.ToArray();
    } 


    public void AddCarInfo(){
          CarInfo car = new CarInfo ();
          List<CarInfo> cars = carInfo.ToList();
          cars.Add(car);
          car.InitEmptyCar();
          carInfo = cars.ToArray();
    }

    public void InitEmptyCarInfo(){
        carInfo = new CarInfo[0];
        AddCarInfo();
    }

    /// <summary>
    /// FileMode.Create overwrites an existing file, and errors reach the caller, unlike in the
    /// PlayerPrefs overload.
    /// </summary>
    public void Save(string path){
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerInfo));
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }

    /// <summary>
    /// Stores the XML under the PlayerPrefs key playerInfo; an exception is only logged and not
    /// passed on.
    /// </summary>
    public void Save(){

        string _xmlString = string.Empty;
        try{
        StringWriter sw = new StringWriter();
        XmlSerializer serializer = new XmlSerializer(typeof(PlayerInfo));
        serializer.Serialize(sw, this);
        _xmlString = sw.ToString();
        PlayerPrefs.SetString("playerInfo", _xmlString);
        PlayerPrefs.Save();
        }catch(System.Exception ex){Debug.Log(ex.Message);}
    }

    /// <summary>
    /// Each car is deep-copied, so endless changes never reach carInfo. Every copy is unlocked, and
    /// only its first weapon is unlocked. Each car needs a non-null weapon array, since its Length
    /// is read. A null carInfo leaves endlessCarInfo null.
    /// </summary>
    public void BuildEndlessCarInfo()
    {
        endlessCarInfo = null;
        if(carInfo != null)
        {
            endlessCarInfo = new CarInfo[carInfo.Length];
            for(int i=0;i<carInfo.Length;i++)
            {
                endlessCarInfo[i] = new CarInfo(carInfo[i]);
                endlessCarInfo[i].IsUnlocked = true;
                tkWeapon[] weapons = endlessCarInfo[i].weapon;
                for(int j=0;j<weapons.Length;j++)
                {
                    if(j==0)
                    {
                        weapons[j].IsUnlocked = true;
                    }
                    else
                    {
                        weapons[j].IsUnlocked = false;
                    } 
                }
            }
        }
		
    }


}
