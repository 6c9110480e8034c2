using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// One spawner of a wave: after starttime seconds, quantity enemies of prefab enemyname, delaytime
/// seconds apart, each with armor as its health.
/// </summary>
[XmlRootAttribute("Enemy")]
public class Enemy
{
    [XmlElement("enemyname")]
    public string enemyname;
    [XmlElement("enemytype")]
    public EnemyType enemyType;
    [XmlElement("starttime")]
    public float starttime;
    [XmlElement("delaytime")]
    public float delaytime;
    [XmlElement("quantity")]
    public int quantity;
    [XmlElement("armor")]
    public int armor;

    public Enemy()
    {
        enemyname = string.Empty;
        quantity = 1;
        delaytime = 1f;
        armor = 100;
    }

    public Enemy(Enemy enemy)
    {
        enemyname = enemy.enemyname;
        enemyType = enemy.enemyType;
        starttime = enemy.starttime;
        delaytime = enemy.delaytime;
        quantity = enemy.quantity;
        armor = enemy.armor;
    }
}
