/*
 * Singleton holding full world mode state: the mode flag, a running additive time and a death
 * count.
 */
using System;
using Syrolin;
using UnityEngine;

//Full World Mode has all levels of one world chained together.
public class FullWorldModeManager : GameObjectSingleton<FullWorldModeManager> 
{
	[SerializeField]
	private bool fullWorldMode;
	
	[SerializeField]
	private float currentAdditiveTime;
	
	public bool FullWorldMode
	{
		get
		{
			return fullWorldMode; 
		}
		set
		{
			// The event fires on every set, even when the value is unchanged.
			fullWorldMode = value;
			
			if ( OnFullWorldModeChanged != null )
			{
				OnFullWorldModeChanged(fullWorldMode);
			}
		}
	}

	public event System.Action<bool> OnFullWorldModeChanged;

	public float CurrentAdditiveTime
	{
		get
		{
			return currentAdditiveTime;
		}
		set
		{
			currentAdditiveTime = value;
		}
	}

	/// <summary>
	/// As an auto-property it is not serialized and does not appear in the inspector.
	/// </summary>
	public int Deaths
	{
		get; set;
	}
}
