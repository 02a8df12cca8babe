// Stand-in for the Rewired input library: players whose actions read the engine stand-in's keys and axes.
// Key map (UnityEngine.Input key / axis names):
//   Player 0 "Player1", owns the keyboard:
//     UIHorizontal / UIVertical = axes "Horizontal" / "Vertical"
//     UISubmit = "return" or "space", UICancel = "escape", Menu = "escape", Quit = "q", Explode = "r"
//     Player1Action = "space", AllPlayerAction = "space", Player2Action = "right ctrl"
//   Player 1 "Player2" reads only while it owns a joystick (ReInput.ConnectJoystick(1, name)):
//     Player1Action / Player2Action / AllPlayerAction = "joystick 1 button 0", Explode = "joystick 1 button 1"
// With one keyboard: space = player one, right ctrl = player two. With a joystick on player 1, the
// game gives that player "joystick 1 button 0" (and any keyboard action to player one).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
		public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

		public static readonly PlayerHelper players = new PlayerHelper();

		// Host/tests: plugs a joystick into a player and raises ControllerConnectedEvent.
		public static void ConnectJoystick( int playerId, string name )
		{
			Controller c = new Controller( name, true );
			players.GetPlayer( playerId ).controllers.list.Add( c );
			if ( ControllerConnectedEvent != null )
				ControllerConnectedEvent( new ControllerStatusChangedEventArgs() );
		}

		// Host/tests: unplugs every joystick of a player and raises ControllerDisconnectedEvent.
		public static void DisconnectJoystick( int playerId )
		{
			if ( players.GetPlayer( playerId ).controllers.list.RemoveAll( c => c.isJoystick ) > 0 && ControllerDisconnectedEvent != null )
				ControllerDisconnectedEvent( new ControllerStatusChangedEventArgs() );
		}

		public class PlayerHelper
		{
			private readonly List<Player> all = new List<Player>
			{
				new Player( 0, "Player1", true, new Dictionary<string, string[]>
				{
					{ "UISubmit", new[] { "return", "space" } }, { "UICancel", new[] { "escape" } },
					{ "Menu", new[] { "escape" } }, { "Quit", new[] { "q" } }, { "Explode", new[] { "r" } },
					{ "Player1Action", new[] { "space" } }, { "AllPlayerAction", new[] { "space" } },
					{ "Player2Action", new[] { "right ctrl" } },
				} ),
				new Player( 1, "Player2", false, new Dictionary<string, string[]>
				{
					{ "Player1Action", new[] { "joystick 1 button 0" } }, { "Player2Action", new[] { "joystick 1 button 0" } },
					{ "AllPlayerAction", new[] { "joystick 1 button 0" } }, { "Explode", new[] { "joystick 1 button 1" } },
				} ),
			};

			public IList<Player> Players { get { return all.AsReadOnly(); } }

			public Player GetPlayer( int playerId )
			{
				return all.Find( p => p.id == playerId );
			}
		}
	}

	public class Player
	{
		public readonly int id;
		public readonly string name;
		public readonly ControllerHelper controllers = new ControllerHelper();
		private readonly Dictionary<string, string[]> buttons;
		private readonly bool keyboard;

		internal Player( int id, string name, bool keyboard, Dictionary<string, string[]> buttons )
		{
			this.id = id;
			this.name = name;
			this.keyboard = keyboard;
			this.buttons = buttons;
			if ( keyboard )
				controllers.list.Add( new Controller( "Keyboard", false ) );
		}

		// A player reads its keys only while it owns a controller.
		private bool Reads( string action, Func<string, bool> key )
		{
			string[] keys;
			if ( controllers.list.Count == 0 || !buttons.TryGetValue( action, out keys ) )
				return false;
			foreach ( string k in keys )
				if ( key( k ) )
					return true;
			return false;
		}

		public bool GetButton( string actionName ) { return Reads( actionName, Input.GetKey ); }

		public bool GetButtonDown( string actionName ) { return Reads( actionName, Input.GetKeyDown ); }

		public float GetAxis( string actionName )
		{
			if ( !keyboard )
				return 0f;
			if ( actionName == "UIHorizontal" )
				return Input.GetAxis( "Horizontal" );
			if ( actionName == "UIVertical" )
				return Input.GetAxis( "Vertical" );
			return 0f;
		}

		public class ControllerHelper
		{
			internal readonly List<Controller> list = new List<Controller>();

			public int joystickCount { get { return list.FindAll( c => c.isJoystick ).Count; } }

			public IEnumerable<Controller> Controllers { get { return list; } }
		}
	}

	public class Controller
	{
		public readonly string name;
		internal readonly bool isJoystick;

		public ControllerType type { get { return isJoystick ? ControllerType.Joystick : ControllerType.Keyboard; } }

		internal Controller( string name, bool isJoystick )
		{
			this.name = name;
			this.isJoystick = isJoystick;
		}
	}

	public enum ControllerType
	{
		Keyboard,
		Joystick
	}

	public class ControllerStatusChangedEventArgs : EventArgs
	{
	}
}
