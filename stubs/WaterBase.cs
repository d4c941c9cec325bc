// Stand-in for WaterBase from Unity's water standard asset, which Displace and GerstnerDisplace
// name in RequireComponent; it does nothing here.
public class WaterBase : UnityEngine.MonoBehaviour { }
