/// <summary>
/// Empty sealed MonoBehaviour that declares no fields or methods of its own.
/// </summary>
public sealed class ScriptLocalization : UnityEngine.MonoBehaviour {}
