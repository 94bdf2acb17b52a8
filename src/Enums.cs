using UnityEngine;

/// <summary>
/// Empty holder class; the enums are declared elsewhere.
/// </summary>
public class Enums
{
    
}

/// <summary>
/// A ship's verdict; GiveShipDatas gives a genuine ship Passed and a fake one Rejected.
/// </summary>
public enum ShipStatus { Passed = 0, Rejected = 1 }

public enum Buoys { NorthBuoy, SouthBuoy, EastBuoy, WestBuoy }

public enum CargoTypes { Container, Oil, Grain, Vehicles }

public enum ShipColors { Red, Blue, White, Black }

public enum ShipFlag { Turkey, Greece, Italy, Malta }

public enum ShipPorts { Istanbul, Izmir, Mersin, Piraeus }

public enum ShipTypes { Cargo, Tanker, Container, Passenger }
