/// <summary>
/// Feedback type that passes itself as its generic base's type argument.
/// </summary>
public class PartsWorldSpaceFeedback : AbstractWorldSpaceFeedback<PartsWorldSpaceFeedback> {
}
