/// <summary>
/// Data holder carrying one integer value for TestView's text.
/// </summary>
public class TestViewVO
{
	public TestViewVO ()
	{
	}

	public int testNum;
}
