// Stand-in for the Unity engine (UnityEngine): the inspector and editor attributes the scripts carry.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public abstract class PropertyAttribute : Attribute { }

	public sealed class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;

		public HeaderAttribute ( string header ) { this.header = header; }
	}

	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;

		public RangeAttribute ( float min, float max ) { this.min = min; this.max = max; }
	}

	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}

	public sealed class AddComponentMenuAttribute : Attribute
	{
		/// <summary>
		/// The menu name is dropped here, while Unity's attribute keeps it as its componentMenu
		/// property.
		/// </summary>
		public AddComponentMenuAttribute ( string menuName ) { }
	}

	public sealed class ExecuteInEditMode : Attribute { }
}
