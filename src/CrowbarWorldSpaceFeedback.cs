/// <summary>
/// Pops up the looted crowbar amounts as numbers, through the shared world-space base.
/// </summary>
public class CrowbarWorldSpaceFeedback : AbstractWorldSpaceFeedback<CrowbarWorldSpaceFeedback> {
}
