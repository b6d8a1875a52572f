/// <summary>
/// Declares a serializable subclass of NativeAI that adds or overrides no members.
/// </summary>
[System.Serializable]
public class Miner : NativeAI {
}
