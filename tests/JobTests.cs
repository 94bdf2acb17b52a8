/*
 * Drives the game through Program.Open and typed lines given to Program.Execute, such as "play",
 * key names, "wait" with seconds, "join", "leave" and "look", then checks the results through
 * GameObject.Find, the managers' Instance singletons and the network manager's player list. xUnit
 * makes a new JobTests for each test, so the constructor gives every test a freshly opened run.
 * SpawnShip is the shared setup for the ship tests: it sets the fake-ship chance after "play" and
 * before Space, so the chance applies to the ship that then arrives.
 */
using System.IO;
using System.Linq;
using Mirror;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the example's scenes and typed lines, then the rules the jobs rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Where an arriving ship stops, and where the next ship stands once a verdict has run its
    /// course.
    /// </summary>
    private static readonly Vector3 s_ShipPoint1 = new Vector3(0, 0, 20);

    public JobTests() => Program.Open();

    private static void Run(params string[] _lines)
    {
        // Lines run in order; the input test expects a line's keys to be held together and to
        // replace those of the line before.
        foreach (string line in _lines) Program.Execute(line);
    }

    private static GameObject Ship => GameObject.Find("Ship(Clone)");
    private static ShipData Record => GameObject.Find("SystemRecord").GetComponent<ShipData>();
    /// <summary>
    /// The cast throws InvalidCastException if the running manager is not a CustomNetworkManager.
    /// </summary>
    private static System.Collections.Generic.List<PlayerClientHandler> Players => ((CustomNetworkManager)NetworkManager.singleton).PlayerList;

    /// <summary>
    /// Opens the game as host and lets one ship arrive at point 1.
    /// </summary>
    private static ShipData SpawnShip(float _fakeShipChance)
    {
        Run("play");
        // The chance is set by field name; the record test shows that 0 gives a genuine ship and 1
        // a fake one.
        ShipManager.Instance.Set("m_FakeShipChance", _fakeShipChance);
        Run("Space", "wait 7");
        return Ship.GetComponent<ShipData>();
    }

    [Fact]
    public void Menu_PlayLoadsTheGameSceneAndQuitEndsTheRun()
    {
        // Quit is tried first, while still on the menu, before "play" leaves it.
        bool quit = false;
        Application.quitting += () => quit = true;
        Run("quit");
        Assert.True(quit);

        Run("play");
        Assert.Null(MenuManager.Instance);
        Assert.NotNull(ShipManager.Instance);
    }

    [Fact]
    public void Cursor_IsHiddenAndLockedWhenTheGameLoads()
    {
        // The cursor starts visible and unlocked, so the asserts prove that loading the game
        // changed it.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        Run("play");
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void Input_MoveSprintAndInteractFollowTheKeys()
    {
        Run("play", "W LeftShift");
        InputManager input = InputManager.Instance;
        Assert.Equal(new Vector2(0, 1), input.GetMoveInput());
        Assert.True(input.GetSprintInput());
        Assert.False(input.GetInteractInput());

        Run("D E");
        Assert.Equal(new Vector2(1, 0), input.GetMoveInput());
        Assert.False(input.GetSprintInput());
        Assert.True(input.GetInteractInput());

        // A press of E reads as interact only briefly; 0.02 seconds later it is gone, even with no
        // new line.
        Run("wait 0.02");
        Assert.False(input.GetInteractInput());
    }

    [Fact]
    public void Players_TheHostAndAJoiningClientAreListedUntilTheyLeave()
    {
        Run("play", "join");
        // The host has connection 0 and player number 1, the joined client connection 1 and number
        // 2.
        Assert.Equal(new[] { (0, 1), (1, 2) }, Players.Select(p => (p.PlayerNetworkDatas.ConnectionId, p.PlayerNetworkDatas.PlayerIdNumber)));
        Assert.Same(NetworkServer.connections[1], Players[1].PlayerNetworkDatas.PlayerConn);

        Run("leave");
        Assert.Equal(0, Assert.Single(Players).PlayerNetworkDatas.ConnectionId);
    }

    [Fact]
    public void Characters_XOnTheServerGivesEachPlayerOneLinkedCharacterAtTheSpawnPoint()
    {
        Run("play", "join");
        // With the server marked inactive, X must not create any character.
        NetworkServer.active = false;
        Run("X");
        Assert.All(Players, p => Assert.Null(p.CharacterHandler));

        NetworkServer.active = true;
        Run("X");
        Assert.All(Players, p =>
        {
            Assert.Same(p, p.CharacterHandler.OwnerPlayer);
            Assert.Same(p.PlayerNetworkDatas.PlayerConn, p.CharacterHandler.connectionToClient);
            Assert.Equal(SceneReferencesManager.Instance.SpawnTransform.position, p.CharacterHandler.transform.position);
        });
        // Each player gets its own character rather than one shared object.
        Assert.NotSame(Players[0].CharacterHandler, Players[1].CharacterHandler);
    }

    [Fact]
    public void ShipArrival_TheShipArrivesAtPointOneWithItsData()
    {
        ShipData data = SpawnShip(0.5f);
        Assert.Equal(s_ShipPoint1, Ship.transform.position);
        // InRange is inclusive, so 1000 and 9999 both pass.
        Assert.InRange(data.ShipImoId, 1000, 9999);
        Assert.False(ShipControlCenter.Instance.IsButtonPressed);
    }

    [Fact]
    public void SystemRecord_CopiesAGenuineShipAndChangesOneOfFourFieldsOfAFakeOne()
    {
        Assert.Equal(Program.Values(SpawnShip(0f)), Program.Values(Record));
        Assert.Equal(ShipStatus.Passed, ShipManager.Instance.CurrentShipStatus);

        Program.Open();
        object[] ship = Program.Values(SpawnShip(1f)), record = Program.Values(Record);
        Assert.Equal(ShipStatus.Rejected, ShipManager.Instance.CurrentShipStatus);
        // Of the first four values exactly one differs, and everything from index 4 on matches.
        Assert.Single(Enumerable.Range(0, 4), i => !Equals(ship[i], record[i]));
        Assert.Equal(ship[4..], record[4..]);
    }

    [Fact]
    public void Verdict_TellsRightFromWrongAndSendsTheShipOnOrBack()
    {
        var log = new StringWriter();
        // From here on, everything the game prints lands in log, so the asserts can read its
        // messages.
        System.Console.SetOut(log);
        SpawnShip(0f);
        Run("E");
        // E while looking at no button gives no verdict and prints nothing.
        Assert.Empty(log.ToString());

        Run("look PassedButton", "E", "wait 1");
        Assert.Equal("Doğru Bildin", log.ToString().Trim());
        Assert.True(Ship.transform.position.x > 5);

        // A second press while the button is still pressed adds nothing to the log.
        Run("E");
        Assert.Equal("Doğru Bildin", log.ToString().Trim());
        Assert.True(ShipControlCenter.Instance.IsButtonPressed);

        Run("wait 12");
        Assert.Equal(s_ShipPoint1, Ship.transform.position);
        Assert.False(ShipControlCenter.Instance.IsButtonPressed);

        // A genuine ship rejected is a wrong verdict, so the log ends with the error message and
        // the ship leaves along z instead.
        Run("look RejectedButton", "wait 0.1", "E", "wait 1");
        Assert.EndsWith("Hata yaptın.", log.ToString().Trim());
        Assert.True(Ship.transform.position.z > 25);
    }

    [Fact]
    public void Floating_TheModelSettlesOnTheWaterAndLevels()
    {
        SpawnShip(0f);
        Transform model = GameObject.Find("Model").transform;
        model.position = model.position + Vector3.up * 5f;
        // The model starts 5 units up and tilted 20 and 10 degrees, so both height and level must
        // be recovered.
        model.rotation = Quaternion.Euler(20, 0, 10);

        Run("wait 6");
        Assert.Equal(SceneReferencesManager.Instance.WaterSurface.transform.position.y, model.position.y, 2);
        // A dot above 0.9999 leaves the model's up axis less than about 0.81 degrees from world
        // up.
        Assert.True(Vector3.Dot(model.rotation * Vector3.up, Vector3.up) > 0.9999f);

        // A float point that finds no water is left out of the average; it does not pull the model toward the origin.
        Transform floatPoint = GameObject.Find("FloatPoint3").transform;
        floatPoint.position = floatPoint.position + Vector3.up * 20f;
        Run("wait 6");
        // Precision 1 means the z position must match 18 to one decimal place.
        Assert.Equal(18f, model.position.z, 1);
    }

    [Fact]
    public void Helpers_NeverGiveBackTheValueTheyReplace()
    {
        Run("play");
        for (int i = 0; i < 1000; i++)
        {
            // The cast takes the first four values of CargoTypes in turn; IMO ids run from 1000 to
            // 9991 in steps of 9.
            CargoTypes cargo = (CargoTypes)(i % 4);
            Assert.NotEqual(cargo, ShipManager.Instance.GetRandomEnumValueExcept(cargo));
            int imoId = 1000 + i * 9;
            Assert.NotEqual(imoId, ShipManager.Instance.GetRandomImoId(imoId));
        }
    }
}
