// Stand-in for the Unity engine (UnityEngine): coroutines and the things they yield.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds ( float seconds ) { this.seconds = seconds; }
	}

	/// <summary>
	/// This derives from YieldInstruction here, while Unity's derives from CustomYieldInstruction.
	/// </summary>
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSecondsRealtime ( float time ) { seconds = time; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }

		/// <summary>
		/// Progress is only 0 or 1 here, while Unity's reports fractional values while a scene
		/// loads.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		object wait;
		double until;
		int frame;
		Coroutine child;
		List<Coroutine> waiters;

		internal Coroutine ( MonoBehaviour owner, IEnumerator routine )
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Runs the routine until it yields something to wait for (or ends).
		internal void Step ()
		{
			while ( !done )
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch ( Exception e ) { Debug.LogException(e); more = false; }
				if ( done ) return;
				if ( !more ) { Finish(); return; }
				wait = routine.Current;
				frame = Time.frameCount;
				if ( wait is IEnumerator nested )
				{
					wait = child = owner.StartCoroutine(nested);
					if ( child.done ) continue;
				}
				Coroutine c = wait as Coroutine;
				if ( c != null )
				{
					if ( c.done ) continue;
					(c.waiters ?? (c.waiters = new List<Coroutine>())).Add(this);
				}
				else if ( wait is WaitForSeconds s ) until = Time.time_ + s.seconds;
				else if ( wait is WaitForSecondsRealtime r ) until = Time.unscaled_ + r.seconds;
				return;
			}
		}

		void Finish ()
		{
			done = true;
			Remove();
			// Whoever waits on this routine goes on at once.
			if ( waiters != null ) foreach ( Coroutine w in waiters ) if ( !w.done && w.wait == this ) w.Step();
		}

		void Remove ()
		{
			HostLoop.coroutines.Remove(this);
			if ( (object)owner != null ) owner.routines.Remove(this);
		}

		internal void Stop ()
		{
			if ( done ) return;
			done = true;
			Remove();
			if ( child != null && wait == child ) child.Stop();
		}

		// Called by the frame loop: in the fixed phase for WaitForFixedUpdate, else once per frame.
		internal void Tick ( bool fixedPhase )
		{
			if ( done ) return;
			if ( fixedPhase != wait is WaitForFixedUpdate || wait is Coroutine ) return;
			if ( !fixedPhase )
			{
				if ( frame >= Time.frameCount ) return;
				if ( wait is WaitForSeconds && Time.time_ + 1e-5 < until ) return;
				if ( wait is WaitForSecondsRealtime && Time.unscaled_ + 1e-5 < until ) return;
				if ( wait is AsyncOperation a && !a.isDone ) return;
			}
			Step();
		}
	}
}
