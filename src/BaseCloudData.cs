/*
 * Serializable pair of a name and an integer value, with no behaviour.
 */
using System;

[Serializable]
public class BaseCloudData
{
    public string name;
    public int value;

    public BaseCloudData()
    {
    }
}
