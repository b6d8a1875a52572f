/// <summary>
/// Declares a serializable subclass of CarnyAI that adds or overrides no members.
/// </summary>
[System.Serializable]
public class TattooedMan : CarnyAI {
}
