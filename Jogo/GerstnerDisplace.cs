/*
 * Inherits Displace unchanged, so it toggles the same water displacement shader keywords.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(WaterBase))]
public class GerstnerDisplace : Displace
{
}
