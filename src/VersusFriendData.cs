/*
 * Holds one friend entry for the versus friend list. CompareTo compares the other entry's name
 * against this one, so sorting puts names in descending order.
 */
using UnityEngine;

public class VersusFriendData : System.IComparable
{
    public string id;
    public string name;
    public string url;
    public bool canBeChallenged;
    
    public VersusFriendData(string id, string name, string url, bool canBeChallenged)
    {
        this.id = id;
        this.name = name;
        this.url = url;
        this.canBeChallenged = canBeChallenged;
    }
    
    public int CompareTo(object obj)
    {
        VersusFriendData item = (VersusFriendData)obj;
        return item.name.CompareTo(name);
    }
}
