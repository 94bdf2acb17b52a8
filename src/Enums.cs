using UnityEngine;

/// <summary>
/// Empty holder class; the enums are declared elsewhere.
/// </summary>
public class Enums
{
    
}
