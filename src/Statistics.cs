/*
 * Serializable holder for a single GUID string, empty by default.
 */
using System;
using Facebook.Unity;
using Stores;

[Serializable]
public class Statistics
{
    public string GUID = string.Empty;
}
