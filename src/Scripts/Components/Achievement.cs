/*
 * Identifies an achievement by category and number. Name joins them as Category_number; it serves
 * as the key for Loca.Text in Desc and as the only basis of Equals, which ignores id.
 */
using System;

public class Achievement : IEquatable<Achievement>
{
    public string id;
    public AchieveCategory category;
    public int number;

    public Achievement(AchieveCategory cat, int num) {
        this.category = cat;
        this.number = num;
    }

    public string Name {
        get { return category.ToString() + "_" + number; }
    }

    public string Desc {
        get { return Loca.Text(Name); }
    }

    public bool Equals(Achievement other) {
        return this.Name.Equals(other.Name);
    }
}
