/*
 * Declares a no-argument delegate type and enums for in-app purchase stores and product kinds.
 * TargetStore is marked [Flags], one bit per store, so several stores can be combined in one
 * value.
 */
using UnityEngine;
using System;

public delegate void dosomething();//声明一个委托 
[Serializable]
[Flags]
public enum TargetStore
{
    iOSAppStore = 1 << 0,

    GooglePlay  = 1 << 1,

    Amazon      = 1 << 2,

    Nook        = 1 << 3,

    Editor      = 1 << 4
}

public enum ProductType
{
    Consumable = 0,

    NonConsumable = 1
}

public enum ProductType_slope
{
    Consumable = 0,

    NonConsumable = 1
}
