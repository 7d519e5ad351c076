using System;
using UnityEngine;

/// <summary>
/// Ship rental: the current offer, and the rent's end time kept with ItemManager.WriteTimestamp.
/// </summary>
public class Rentmanager : MonoBehaviour
{
    /// <summary>
    /// A rent offer: ship id (1-based) and crystal prices for one hour and one day.
    /// </summary>
    public class MiniRent
    {
        public int _id;
        public int _price1;
        public int _price2;
    }

    public static Rentmanager instance;

    public MiniRent _current_minirent;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Rents the current ship until now + seconds.
    /// </summary>
    public void Action_Rent(int seconds)
    {
        DateTime end = Singleton<TimeFromToGoogle>.Instance.Now().AddSeconds(seconds);
        Singleton<ItemManager>.Instance.WriteTimestamp("RentEnd" + _current_minirent._id, end);
        Debug.Log("[Rent] ship " + _current_minirent._id + " rented until " + end.ToString("u"));
    }
}
