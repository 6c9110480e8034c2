/*
 * Groups a named list of Levels for XML storage. AddLevel and RemoveLevel rebuild the levels array
 * and keep levelCount equal to its length, and InitEmptyEndlessLevel starts the list with one new
 * level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

[XmlRootAttribute("endlessLevel")]
public class endlessLevel
{

    [XmlElement("endlessLevelname")]
    public string endlessLevelname;
    [XmlElement("levels")]
    public Level[] levels;
     [XmlIgnore]
    public bool IsFolderOut = false;
    [XmlIgnore]
    public int levelCount;

    public endlessLevel()
    {
        endlessLevelname = string.Empty;
        levels = null;
        IsFolderOut = true;
        levelCount = 0;
    }

    /// <summary>
    /// levels is null after the constructor and ToList throws on null, so InitEmptyEndlessLevel
    /// must run before this.
    /// </summary>
    public void AddLevel(){
        Level level = new Level ();
        level.InitEmptyLevel();
        List<Level> levelList = levels.ToList();
        levelList.Add(level);
        levels = levelList.ToArray();
        levelCount = levels.Length;
    }

    /// <summary>
    /// An index outside the array makes RemoveAt throw ArgumentOutOfRangeException.
    /// </summary>
    public void RemoveLevel(int index){
        List<Level> levelList = levels.ToList();
        levelList.RemoveAt(index);
        levels = levelList.ToArray();
        levelCount = levels.Length;
    }

    public void InitEmptyEndlessLevel(){
        levels = new Level[0];
        AddLevel ();
    }
}
