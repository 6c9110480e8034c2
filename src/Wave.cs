using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// A wave of a level: its enemy spawners all start together, and the next wave starts after
/// Interval seconds.
/// </summary>
[XmlRootAttribute("Wave")]
public class Wave
{
    [XmlElement("interval")]
    public float Interval;
    [XmlElement("enemys")]
    public Enemy[] enemys;

    public void InitEmptyEnemy(){
        enemys = new Enemy[] { new Enemy() };
    }
}
