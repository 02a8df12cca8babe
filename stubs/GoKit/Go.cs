// Stand-in for the GoKit tween library: tweens of position, localPosition, scale and Color properties, run each frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The stub has only four ease types, while GoKit's GoEaseType has many more, such as the sine,
/// quad, cubic and bounce families.
/// </summary>
public enum GoEaseType
{
	Linear,
	BackInOut,
	ElasticInOut,
	ExpoInOut
}

public enum GoLoopType
{
	RestartFromBeginning,
	PingPong
}

public static class Go
{
	private static readonly List<GoTween> tweens = new List<GoTween>();
	private static GoRunner runner;

	public static GoTween to( object target, float duration, GoTweenConfig config )
	{
		// A missing runner (never made, or destroyed with every object) starts a fresh tween list.
		if ( runner == null )
		{
			tweens.Clear();
			GameObject go = new GameObject( "GoKit" );
			UnityEngine.Object.DontDestroyOnLoad( go );
			runner = go.AddComponent<GoRunner>();
		}
		GoTween tween = new GoTween( target, duration, config );
		tweens.Add( tween );
		return tween;
	}

	public static void killAllTweensWithTarget( object target )
	{
		foreach ( GoTween t in tweens.FindAll( t => t.target == target ) )
			t.destroy();
	}

	internal static void remove( GoTween tween ) { tweens.Remove( tween ); }

	internal static void update( float deltaTime )
	{
		foreach ( GoTween t in tweens.ToArray() )
			if ( t.isValid )
				t.update( deltaTime );
	}
}

// Hidden driver: advances every tween by the scaled frame time.
public class GoRunner : MonoBehaviour
{
	private void Update()
	{
		Go.update( Time.deltaTime );
	}
}

/// <summary>
/// Unlike GoKit's tweens, these have no pause, play, rewind or time scale calls; a tween runs until
/// it is done or destroyed.
/// </summary>
public abstract class AbstractGoTween
{
	public bool isValid { get; protected set; }

	public abstract void destroy();
}

public class GoTween : AbstractGoTween
{
	public readonly object target;
	private readonly float duration;
	private readonly GoTweenConfig config;
	private readonly List<GoTweenConfig.Prop> props;
	private readonly float[][] from, to;
	private float elapsed;
	private bool started;

	public GoTween( object target, float duration, GoTweenConfig config )
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		props = new List<GoTweenConfig.Prop>( config.props );
		from = new float[props.Count][];
		to = new float[props.Count][];
		isValid = true;
	}

	public override void destroy()
	{
		isValid = false;
		Go.remove( this );
	}

	internal void update( float deltaTime )
	{
		UnityEngine.Object uo = target as UnityEngine.Object;
		if ( target == null || ( uo is object && uo == null ) )
		{
			destroy();
			return;
		}
		if ( !started )
		{
			// Start values are taken when the tween first runs.
			started = true;
			for ( int i = 0; i < props.Count; i++ )
			{
				from[i] = props[i].get( target );
				to[i] = new float[4];
				for ( int k = 0; k < 4; k++ )
					to[i][k] = props[i].value[k] + ( props[i].relative ? from[i][k] : 0f );
			}
		}
		elapsed += deltaTime;
		int iterations = config.iterations;
		bool done = duration <= 0f || ( iterations >= 0 && elapsed >= duration * iterations );
		int iteration = done ? Math.Max( iterations - 1, 0 ) : (int)( elapsed / duration );
		float t = done ? 1f : ( elapsed - iteration * duration ) / duration;
		if ( config.loopType == GoLoopType.PingPong && iteration % 2 == 1 )
			t = 1f - t;
		float e = GoTweenConfig.Ease( config.easeType, t );
		for ( int i = 0; i < props.Count; i++ )
		{
			float[] v = new float[4];
			for ( int k = 0; k < 4; k++ )
				v[k] = from[i][k] + ( to[i][k] - from[i][k] ) * e;
			props[i].set( target, v );
		}
		if ( done )
		{
			destroy();
			if ( config.onCompleteAction != null )
				config.onCompleteAction( this );
		}
	}
}

public class GoTweenConfig
{
	// One tweened value, kept as 4 floats (x, y, z or r, g, b, a).
	internal class Prop
	{
		public string kind;
		public float[] value;
		public bool relative;

		public float[] get( object target )
		{
			Transform tr = target as Transform;
			if ( kind == "position" ) return Of( tr.position );
			if ( kind == "localPosition" ) return Of( tr.localPosition );
			if ( kind == "scale" ) return Of( tr.localScale );
			return Of( (Color)member( target, out PropertyInfo p, out FieldInfo f ) );
		}

		public static float[] Of( Vector3 v ) { return new[] { v.x, v.y, v.z, 0f }; }

		public static float[] Of( Color c ) { return new[] { c.r, c.g, c.b, c.a }; }

		public void set( object target, float[] v )
		{
			Transform tr = target as Transform;
			Vector3 xyz = new Vector3( v[0], v[1], v[2] );
			if ( kind == "position" ) tr.position = xyz;
			else if ( kind == "localPosition" ) tr.localPosition = xyz;
			else if ( kind == "scale" ) tr.localScale = xyz;
			else
			{
				member( target, out PropertyInfo p, out FieldInfo f );
				Color c = new Color( v[0], v[1], v[2], v[3] );
				if ( p != null ) p.SetValue( target, c );
				else f.SetValue( target, c );
			}
		}

		// The named Color property or field of the target (kind holds the name).
		private object member( object target, out PropertyInfo p, out FieldInfo f )
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			p = target.GetType().GetProperty( kind, flags );
			f = p == null ? target.GetType().GetField( kind, flags ) : null;
			return p != null ? p.GetValue( target ) : f.GetValue( target );
		}
	}

	internal readonly List<Prop> props = new List<Prop>();
	internal GoEaseType easeType = GoEaseType.Linear;
	internal int iterations = 1;
	internal Action<AbstractGoTween> onCompleteAction;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;

	private GoTweenConfig add( string kind, float[] value, bool relative )
	{
		props.Add( new Prop { kind = kind, value = value, relative = relative } );
		return this;
	}

	public GoTweenConfig position( Vector3 endValue, bool isRelative = false ) { return add( "position", Prop.Of( endValue ), isRelative ); }

	public GoTweenConfig localPosition( Vector3 endValue, bool isRelative = false ) { return add( "localPosition", Prop.Of( endValue ), isRelative ); }

	public GoTweenConfig scale( Vector3 endValue, bool isRelative = false ) { return add( "scale", Prop.Of( endValue ), isRelative ); }

	public GoTweenConfig scale( float endValue, bool isRelative = false ) { return add( "scale", new[] { endValue, endValue, endValue, 0f }, isRelative ); }

	// Tweens the Color property or field of that name on the target (e.g. "color").
	public GoTweenConfig colorProp( string propertyName, Color endValue, bool isRelative = false ) { return add( propertyName, Prop.Of( endValue ), isRelative ); }

	public GoTweenConfig setEaseType( GoEaseType easeType )
	{
		this.easeType = easeType;
		return this;
	}

	// -1 repeats forever.
	public GoTweenConfig setIterations( int iterations )
	{
		this.iterations = iterations;
		return this;
	}

	public GoTweenConfig onComplete( Action<AbstractGoTween> onComplete )
	{
		onCompleteAction = onComplete;
		return this;
	}

	// Robert Penner's easing equations on t in 0..1.
	internal static float Ease( GoEaseType type, float t )
	{
		double x = t;
		switch ( type )
		{
			case GoEaseType.ExpoInOut:
				if ( t <= 0f || t >= 1f ) return t <= 0f ? 0f : 1f;
				return (float)( x < 0.5 ? 0.5 * Math.Pow( 2, 20 * x - 10 ) : 1 - 0.5 * Math.Pow( 2, -20 * x + 10 ) );
			case GoEaseType.BackInOut:
				const double s = 1.70158 * 1.525;
				x *= 2;
				if ( x < 1 ) return (float)( 0.5 * x * x * ( ( s + 1 ) * x - s ) );
				x -= 2;
				return (float)( 0.5 * ( x * x * ( ( s + 1 ) * x + s ) + 2 ) );
			case GoEaseType.ElasticInOut:
				if ( t <= 0f || t >= 1f ) return t <= 0f ? 0f : 1f;
				const double p = 0.45, a = p / 4;
				x = x * 2 - 1;
				double w = Math.Sin( ( x - a ) * 2 * Math.PI / p );
				return (float)( x < 0 ? -0.5 * Math.Pow( 2, 10 * x ) * w : 0.5 * Math.Pow( 2, -10 * x ) * w + 1 );
			default:
				return t;
		}
	}
}
