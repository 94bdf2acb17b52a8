using System;
using System.Collections.Generic;

/// <summary>
/// Game-wide services, kept by type.
/// </summary>
public static class ServiceLocator
{
    private static readonly Dictionary<Type, object> m_Services = new Dictionary<Type, object>();

    public static void ResetServices()
    {
        m_Services.Clear();
    }
}
