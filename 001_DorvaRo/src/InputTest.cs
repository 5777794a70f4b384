/*
 * Maps keyboard keys to navigation. The left and right arrows drive
 * HorizontalRockController.Instance, the up and down arrows and Return act on
 * BFFocusNavigation.selectedNode, and Space sends a simulated click.
 */
using UnityEngine;
using DorvaRo;

public class InputTest : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.LeftArrow))
        {
            HorizontalRockController.Instance.ToLeft();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            HorizontalRockController.Instance.ToRight();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            BFFocusNavigation.selectedNode.ToUp();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            BFFocusNavigation.selectedNode.ToDown();
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {

            BFFocusNavigation.selectedNode.OnClick();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space builds a bare pointer event on the current EventSystem and sends it as a click
            // to CenterCross.Instance.CurrentNode.
            UnityEngine.EventSystems.PointerEventData pointerData = 
            new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
            UnityEngine.EventSystems.ExecuteEvents.Execute(CenterCross.Instance.CurrentNode.
                gameObject, pointerData, UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
        }
    }
}
