/*
 * Runs a scripted session from console input. Main hooks quitting to end the process, opens the
 * menu scene through Open, then passes each input line to Execute until input ends. Execute
 * switches on the first word: menu commands go to MenuManager, join and leave add or drop extra
 * client connections on a shared stack, look turns the camera, wait runs frames, and show prints
 * player and ship state. Any other line is read as key names, pressed together for one frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Mirror;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: opens the menu, does the host's part and turns typed lines into the player's keys
/// and clicks until input ends.
/// </summary>
public static class Program
{
    /// <summary>
    /// Leave pops the most recent join, so clients leave in reverse join order. Leave on an empty
    /// stack throws, and Main prints the error.
    /// </summary>
    private static readonly Stack<NetworkConnectionToClient> s_Clients = new();

    public static void Main()
    {
        // Quit only raises quitting, so exiting the process here is what ends the read loop after
        // a quit command.
        Application.quitting += () => Environment.Exit(0);
        Open();
        // ReadLine gives null at end of input, which is the only way the loop stops other than
        // quitting.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // A bad line, such as an unknown key name or a missing argument, is printed with its
            // text and the next line is still read.
            try { Execute(line); }
            catch (Exception e) { Console.WriteLine($"'{line}': {e.Message}"); }
        }
    }

    public static void Open()
    {
        // Connections from an earlier session are dropped so that leave only pops connections made
        // after this load.
        s_Clients.Clear();
        Scenes.Register();
        // Index 1 is the menu because Scenes.Register adds Game first and Menu second.
        SceneManager.LoadScene(1);
    }

    public static void Execute(string _line)
    {
        // Blank words are dropped, so "  w   e " gives ["w", "e"] and a blank line does nothing.
        string[] words = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "play":
                MenuManager.Instance.PlayGame();
                // The game scene starts as host, as the HUD's Host button would.
                NetworkManager.singleton.StartHost();
                break;
            case "quit": MenuManager.Instance.QuitGame(); break;
            // NetworkServer.Connect makes a connection and has the manager add its player, so each
            // join adds one player.
            case "join": s_Clients.Push(NetworkServer.Connect()); break;
            case "leave": s_Clients.Pop().Disconnect(); break;
            case "look":
                Transform camera = GameObject.Find("MainCamera").transform;
                // For example, "look PassedButton" aims the camera at that object. A missing name
                // or an object that is not found throws, and Main reports it.
                camera.rotation = Quaternion.LookRotation(GameObject.Find(words[1]).transform.position - camera.position, Vector3.up);
                break;
            // The invariant culture makes "0.5" parse the same in every locale. Run then plays 0.5
            // × 60 = 30 frames.
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            default:
                // Names match KeyCode case-insensitively, so "w leftshift" holds both keys during
                // the single frame that follows. An unknown name throws before that frame runs.
                foreach (string key in words) Input.Press(Enum.Parse<KeyCode>(key, true));
                Engine.Frame();
                break;
        }
    }

    private static void Show()
    {
        // The cast needs the game scene's manager. In the menu the singleton is null, so show
        // throws there.
        foreach (PlayerClientHandler player in ((CustomNetworkManager)NetworkManager.singleton).PlayerList)
        {
            // Boxing to object lets either the text "none" or the position be printed.
            object character = player.CharacterHandler == null ? "none" : player.CharacterHandler.transform.position;
            Console.WriteLine($"Player: ConnectionId {player.PlayerNetworkDatas.ConnectionId}, PlayerIdNumber {player.PlayerNetworkDatas.PlayerIdNumber}, character at {character}");
        }
        // "Ship(Clone)" is the name Instantiate gives a clone of the Ship prefab. If there is no
        // clone, its line is skipped.
        GameObject ship = GameObject.Find("Ship(Clone)");
        if (ship != null) Console.WriteLine($"Ship at {ship.transform.position} (model at {GameObject.Find("Model").transform.position}): {string.Join(", ", Values(ship.GetComponent<ShipData>()))}");
        // SystemRecord is the ShipData that Scenes hands to ShipManager as m_SpawnedShipData.
        Console.WriteLine($"System record: {string.Join(", ", Values(GameObject.Find("SystemRecord").GetComponent<ShipData>()))}; CurrentShipStatus {ShipManager.Instance.CurrentShipStatus}");
    }

    /// <summary>
    /// Fixed field order, so the ship line and the record line can be compared item by item.
    /// </summary>
    public static object[] Values(ShipData _data) => new object[] { _data.TargetPoint, _data.CargoType, _data.ShipColor, _data.ShipFlag, _data.ShipImoId, _data.ShipBelongPort, _data.ShipType, _data.MaxCrewCount, _data.MaxShipWeight, _data.ShipDimensions };
}
