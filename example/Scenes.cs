/*
 * Builds the game and menu scenes in code and registers their builders at build indices 0 and 1.
 * Game creates the player, character and ship objects and turns each into a prefab with
 * Engine.Prefab. It then wires the managers by setting their serialized fields by name with Set.
 * Engine.Load holds back Awake until the builder returns, so every reference set here is in place
 * before any script wakes. Point and Points create the named transforms used for spawn points,
 * ship points and buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.SceneManagement;

/// <summary>
/// The two scenes as the editor's scene files hold them: the game at build index 0, the menu at 1.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The buttons go on this layer, and the interaction mask is 1 &lt;&lt; 6 = 64, so only objects
    /// on this layer can be hit by the raycast.
    /// </summary>
    public const int InteractionLayer = 6;

    public static void Register()
    {
        // Clearing first means calling Register again does not append duplicates and shift the
        // build indices.
        SceneManager.sceneBuilders.Clear();
        SceneManager.sceneBuilders.Add(Game);
        SceneManager.sceneBuilders.Add(Menu);
    }

    private static void Menu() => new GameObject("MenuManager").AddComponent<MenuManager>();

    private static void Game()
    {
        GameObject player = new GameObject("Player");
        // Links the handler's m_PlayerNetworkDatas to the data component on the same object.
        // Instantiate remaps this reference to the clone's own component.
        player.AddComponent<PlayerClientHandler>().Set("m_PlayerNetworkDatas", player.AddComponent<PlayerClientNetworkDatas>());
        // Once it is a prefab, the player exists only through clones made in OnServerAddPlayer,
        // which reads PlayerClientNetworkDatas from each clone.
        Engine.Prefab(player);
        GameObject character = new GameObject("Character");
        character.AddComponent<CharacterHandler>();
        Engine.Prefab(character);
        new GameObject("NetworkManager").AddComponent<CustomNetworkManager>().playerPrefab = player;

        SceneReferencesManager references = new GameObject("SceneReferences").AddComponent<SceneReferencesManager>();
        // CharacterHandler.SetOwnerPlayer moves a character to this point at (0, 1, -3).
        references.SpawnTransform = Point("SpawnPoint", new Vector3(0, 1, -3));
        references.WaterSurface = Point("Water", Vector3.zero).gameObject.AddComponent<WaterSurface>();

        GameObject managers = new GameObject("Managers");
        PlayerInput playerInput = managers.AddComponent<PlayerInput>();
        // Move's keys are listed as up, down, left, right because ReadValue reads them in that
        // order: W=up, S=down, A=left, D=right.
        playerInput.actions = new InputActionAsset(new InputAction("Move", KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D), new InputAction("Sprint", KeyCode.LeftShift), new InputAction("Interact", KeyCode.E));
        managers.AddComponent<InputManager>().playerInput = playerInput;
        managers.AddComponent<UIManager>();
        managers.AddComponent<ServiceManager>();
        // The manager gets the character prefab's CharacterHandler, not an object in the scene.
        managers.AddComponent<CharacterSpawnManager>().Set("m_CharacterHandler", character.GetComponent<CharacterHandler>());
        managers.AddComponent<ShipControlCenter>();
        // Points appends an index, giving ShipPoint0–2 at x = -60, 0, 60 and ReturningPoint0–2.
        // The ship list holds the one prefab made by Ship.
        managers.AddComponent<ShipManager>()
            .Set("m_ShipTransforms", Points("ShipPoint", null, new Vector3(-60, 0, 20), new Vector3(0, 0, 20), new Vector3(60, 0, 20)))
            .Set("m_ReturningTransforms", Points("ReturningPoint", null, new Vector3(0, 0, 40), new Vector3(-30, 0, 50), new Vector3(-60, 0, 40)))
            .Set("m_SpawnedShipData", new GameObject("SystemRecord").AddComponent<ShipData>())
            .Set("m_Ships", new List<ShipHandler> { Ship() })
            .Set("m_FakeShipChance", 0.5f);

        // The camera sits at eye height 1.6 at the origin. The buttons are about 1.6 away, inside
        // the interaction distance of 3.
        Camera camera = Point("MainCamera", new Vector3(0, 1.6f, 0)).gameObject.AddComponent<Camera>();
        // The int 64 converts implicitly to LayerMask, and the cast makes Set receive a LayerMask
        // and not an int.
        managers.AddComponent<InteractionManager>().Set("m_MainCamera", camera).Set("m_InteractionDistance", 3f).Set("m_InteractionLayerMask", (LayerMask)(1 << InteractionLayer));
        // The two buttons sit 0.8 apart at x = -0.4 and x = 0.4, one for each status.
        Button("PassedButton", -0.4f, ShipStatus.Passed);
        Button("RejectedButton", 0.4f, ShipStatus.Rejected);
    }

    private static ShipHandler Ship()
    {
        GameObject ship = new GameObject("Ship");
        // Set returns its target, so these fields can be chained.
        ShipData data = ship.AddComponent<ShipData>().Set("m_ShipType", ShipTypes.Cargo).Set("m_MaxShipWeight", 12000).Set("m_MaxCrewCount", 20).Set("m_ShipDimensions", new Vector2(12, 6));
        // The four float points at (±2, 0, ±6) and the Model are children of the ship. Because of
        // this, Prefab and Instantiate carry them along with it.
        ShipHandler handler = ship.AddComponent<ShipHandler>()
            .Set("m_ShipController", ship.AddComponent<ShipController>().Set("m_ShipSpeed", 10f))
            .Set("m_ShipDataController", ship.AddComponent<ShipDataController>().Set("m_ShipData", data))
            .Set("m_ShipFloatingController", ship.AddComponent<ShipFloatingController>()
                .Set("m_FloatPoints", Points("FloatPoint", ship.transform, new Vector3(-2, 0, -6), new Vector3(2, 0, -6), new Vector3(2, 0, 6), new Vector3(-2, 0, 6)))
                .Set("m_FloatStrength", 2f).Set("m_RotationSpeed", 2f)
                .Set("m_ShipModel", Point("Model", Vector3.zero, ship.transform).gameObject));
        // Prefab takes the whole ship tree out of the scene. Only a clone named "Ship(Clone)",
        // with its own "Model" child, shows up in Find.
        Engine.Prefab(ship);
        return handler;
    }

    private static void Button(string _name, float _x, ShipStatus _status)
    {
        GameObject button = Point(_name, new Vector3(_x, 1.2f, 1.5f)).gameObject;
        button.layer = InteractionLayer;
        // The raycast only tests sphere colliders, so the button needs this 0.2-radius sphere to
        // be hit.
        button.AddComponent<SphereCollider>().radius = 0.2f;
        button.AddComponent<ShipControlButton>().Set("m_ShipStatus", _status);
    }

    private static Transform Point(string _name, Vector3 _position, Transform _parent = null)
    {
        Transform point = new GameObject(_name).transform;
        // The parent is set before the position so the position is taken as world space. Setting
        // the parent afterwards would leave the value as a local offset from the parent.
        point.parent = _parent;
        point.position = _position;
        return point;
    }

    /// <summary>
    /// The index gives each point its own name, such as FloatPoint0 to FloatPoint3.
    /// </summary>
    private static List<Transform> Points(string _name, Transform _parent, params Vector3[] _positions) => _positions.Select((p, i) => Point(_name + i, p, _parent)).ToList();
}
