/// <summary>
/// Gives MaxSdk all of MaxSdkAndroid's members and adds nothing of its own.
/// </summary>
public class MaxSdk : MaxSdkAndroid
{

}
