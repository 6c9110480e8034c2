/*
 * Holds one level's location and its waves for XML storage. AddWave and RemoveWave rebuild the
 * waves array and keep waveCount equal to its length, and InitEmptyLevel replaces any waves with
 * one new wave.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
[XmlRootAttribute("Level")]
public class Level
{
    [XmlElement("location")]
    public string location;
    [XmlElement("waves")]
    public Wave[] waves;
    [XmlIgnore]
    public bool IsFolderOut = false;
    [XmlIgnore]
    public int waveCount;

    public Level()
    {
        location = "as_bridge";
        waves = null;
        waveCount = 0;
        IsFolderOut = true;
    }
    /// <summary>
    /// The constructor leaves waves null and ToList throws on null, so InitEmptyLevel must run
    /// before this.
    /// </summary>
    public void AddWave(){
        Wave wave = new Wave ();
        wave.InitEmptyEnemy ();
        List<Wave> waveList = waves.ToList();
        waveList.Add(wave);
        waves = waveList.ToArray();
        waveCount = waves.Length;
    }
     public void RemoveWave(int index){
        List<Wave> waveList = waves.ToList();
        waveList.RemoveAt(index);
        waves = waveList.ToArray();
        waveCount = waves.Length;
    }

    public void InitEmptyLevel(){
        waves = new Wave[0];
        AddWave ();
        location = "as_bridge";
    }
}
