/*
 * Adds no members; all behaviour comes from its generic Syrolin base.
 */
using UnityEngine;

public class VsShareSingleton : Syrolin.GameObjectSingleton<VsShareSingleton>
{
   
}
