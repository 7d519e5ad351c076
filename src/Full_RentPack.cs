using UnityEngine;

/// <summary>
/// Picture and name of a ship that can be rented.
/// </summary>
public class Full_RentPack
{
    public Sprite _avatar;
    public string _name;
}
