// Stand-in for the Easy Decal asset: only its namespace, which LengthNode imports without using a type.
namespace ch.sycoforge.Decal.EasyEdit
{
	internal static class EasyEditPlaceholder
	{
	}
}
