/// <summary>
/// Scrap feedback, which likewise passes itself as its base's type argument.
/// </summary>
public class ScrapWorldSpaceFeedback : AbstractWorldSpaceFeedback<ScrapWorldSpaceFeedback> {
}
