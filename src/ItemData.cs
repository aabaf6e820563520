/*
 * Serializable pair of a product id and a key, with placeholder text until they are set.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemData
{
    public string Id = "enter product id.";
    public string Key = "enter product key";
}
