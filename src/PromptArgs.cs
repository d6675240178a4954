/// <summary>
/// A prompt box to open (EB_Prompt): its kind and text.
/// </summary>
public class PromptArgs
{
	public int type;
	public string describe;
}
