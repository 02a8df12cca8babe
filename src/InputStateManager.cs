/*
 * Polls Rewired once per frame and publishes the result as public boolean fields that InputManager
 * reads. Start caches the players and subscribes to controller connect and disconnect events, each
 * of which rebuilds the player list. The list always holds the playerId player, plus the player2Id
 * player only when that player owns a joystick. Update reads player one's UI axes, then derives
 * button states, using the second player only while it is connected.
 */
using System.Collections.Generic;
using Rewired;
using UnityEngine;

public class InputStateManager : Syrolin.GameObjectSingleton<InputStateManager>
{
    private const string xAxis = "UIHorizontal";
    private const string yAxis = "UIVertical";
    private const string cancel = "UICancel";
    private const string submit = "UISubmit";
    private const string actionall = "AllPlayerAction";
    private const string action1 = "Player1Action";
    private const string action2 = "Player2Action";
    private const string menu = "Menu";
    private const string explode = "Explode";
    private const string quit = "Quit";

    /// <summary>
    /// Rewired player id checked for a joystick to decide whether two-player input is used.
    /// </summary>
    public int player2Id = 1;

    private TwoPlayerManager twoPlayerManager;
    private bool playerTwoConnected;
    private bool LeftDown = false;
    public bool LeftPressed = false;

    private bool rightDown = false;
    public bool RightPressed = false;

    public bool UpPressed = false;
    public bool DownPressed = false;

    private Vector3 moveVector;

    public bool Action1Held = false;
    public bool Action2Held = false;
    public bool AllPlayerAction = false;

    public bool CancelPressed = false;
    public bool SubmitPressed = false;
    public bool QuitPressed = false;
    public bool MenuPressed = false;
    public bool ExplodePressed = false;

    public int playerId = 0; // The Rewired Player Id
    /// <summary>
    /// Index 0 is always player one; index 1 exists only while playerTwoConnected is true, which
    /// guards every access to it.
    /// </summary>
    private List<Player> players = new List<Player>(); // The Rewired Players

    void Start()
    {
        twoPlayerManager = Syrolin.GameObjectSingleton<TwoPlayerManager>.Instance;
        ReInput.ControllerConnectedEvent += ControllerConnected;
        ReInput.ControllerDisconnectedEvent += ControllerConnected;
        // Called once with null so the list is filled before the first Update reads players[0].
        ControllerConnected(null);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReInput.ControllerConnectedEvent -= ControllerConnected;
        ReInput.ControllerDisconnectedEvent -= ControllerConnected;
    }

    void ControllerConnected(ControllerStatusChangedEventArgs args)
    {
        players.Clear();
        players.Add(ReInput.players.GetPlayer(playerId));
        if (ReInput.players.GetPlayer(player2Id).controllers.joystickCount > 0)
        {
            players.Add(ReInput.players.GetPlayer(player2Id));
            playerTwoConnected = true;
        }
        else
        {
            playerTwoConnected = false;
        }
        Debug.Log("[CONTROLLERS UPDATED]");
        foreach (Player p in ReInput.players.Players)
        {
            Debug.Log(">[Player] " + p.name);
            foreach (Controller c in p.controllers.Controllers)
            {
                Debug.Log("---->[Owns] " + c.name);
            }
        }
    }

    void Update()
    {
        GetInput();
        ProcessInput();
    }

    void GetInput()
    {
        // Get the input from Rewired for player one
        moveVector.x = players[0].GetAxis(xAxis);
        moveVector.y = players[0].GetAxis(yAxis);
    }

    void ProcessInput()
    {
        // With two joysticks, each player drives one action flag and any of the three action
        // buttons counts; with one controller, the two actions and the all-player action come from
        // separate buttons of player one.
        if (playerTwoConnected)
        {
            Action1Held = players[0].GetButton(action1) || players[0].GetButton(action2) || players[0].GetButton(actionall);
            Action2Held = players[1].GetButton(action1) || players[1].GetButton(action2) || players[1].GetButton(actionall);
            ExplodePressed = players[0].GetButtonDown(explode) || players[1].GetButtonDown(explode);
        }
        else
        {
            Action1Held = players[0].GetButton(action1);
            Action2Held = players[0].GetButton(action2);
            AllPlayerAction = players[0].GetButton(actionall);
            ExplodePressed = players[0].GetButtonDown(explode);
        }
        // Menu buttons are read from player one only and are true only in the frame the button
        // went down.
        SubmitPressed = players[0].GetButtonDown(submit);
        CancelPressed = players[0].GetButtonDown(cancel);
        MenuPressed = players[0].GetButtonDown(menu);
        QuitPressed = players[0].GetButtonDown(quit);

        // Left and right fire on the edge at a 0.5 threshold: for x going -0.8, -0.8, -0.3,
        // LeftPressed is true only in the first frame, and the last frame resets LeftDown so the
        // next push fires again.
        LeftPressed = false;
        RightPressed = false;


        if (moveVector.x < -0.5f && !LeftDown)
        {
            LeftDown = true;
            LeftPressed = true;
        }
        else if (moveVector.x >= -0.5f && LeftDown)
        {
            LeftDown = false;
        }
        if (moveVector.x > 0.5f && !rightDown)
        {
            rightDown = true;
            RightPressed = true;
        }
        else if (moveVector.x <= 0.5f && rightDown)
        {
            rightDown = false;
        }

        // Unlike left and right, up and down follow the axis level and stay true for any nonzero
        // value while it is held.
        UpPressed = moveVector.y > 0;
        DownPressed = moveVector.y < 0;
    }
}
