/*
 * Test view that listens for "TestSend" on open and writes mVO.testNum into its "testText" child
 * when refreshed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestView : TestBaseView
{
	public TestViewVO mVO;
	public TestView ()
	{
		
	}

	public override void OnOpen ()
	{
		base.OnOpen ();
		LoadUI ("xx1");
		AddUIListener ("TestSend", TestSend);
		SendMessage ("TestSend");
	}

	protected override void Refresh (NotificationData notification)
	{
		Text t = GetChildWight<Text>("testText");
		// mVO must be assigned before a refresh arrives.
		t.text = mVO.testNum.ToString();
	}

	protected virtual void TestSend(NotificationData notification){
		SendMessage ("Refresh");
	}



}
