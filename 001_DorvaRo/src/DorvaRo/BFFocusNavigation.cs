/*
 * Builds a focus tree from the transform hierarchy and moves focus between its nodes. On enable
 * each node finds its nearest ancestor node and adds itself to that ancestor's children; on
 * disable it removes itself. A directional move uses the explicit neighbor when one is set.
 * Otherwise it searches the node's siblings by world position with a direction test, climbs to the
 * parent's siblings when none qualifies, and then descends the defaultNode chain of the node it
 * found. The static selectedNode tracks the current node, and changes are announced with Unity
 * deselect and select events; click and pointer enter or exit only invoke the optional delegates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DorvaRo
{
    public class BFFocusNavigation : BFNodeBase
    {
        /// <summary>
        /// Filled by child nodes as they enable; it must be non-null on any node that has node
        /// children.
        /// </summary>
        [HideInInspector]
        public List<BFFocusNavigation> children;
        /// <summary>
        /// Explicit neighbors; when one is null, the matching move falls back to the position
        /// search.
        /// </summary>
        [HideInInspector]
        public BFFocusNavigation leftNode;
        [HideInInspector]
        public BFFocusNavigation rightNode;
        [HideInInspector]
        public BFFocusNavigation upNode;
        [HideInInspector]
        public BFFocusNavigation downNode;
        [HideInInspector]
        public BFFocusNavigation parentNode;
        /// <summary>
        /// After a move lands on a node, its defaultNode chain is followed to the end, so focus can
        /// pass on to a nested node. The chain must not loop, or the search never returns.
        /// </summary>
        public BFFocusNavigation defaultNode;
        [HideInInspector]
        public object actionData;

        public Action getFocus;
        public Action lostFocus;
        public Action onClick;
        public Action<BFFocusNavigation> onClickCallBack;

        /// <summary>
        /// Static, so one selection is shared across every node.
        /// </summary>
        public static BFFocusNavigation selectedNode;             //当前被选节点
        [HideInInspector]
        public bool isFocusActive = true;
        [HideInInspector]
        public bool isSelected;              //是否被选中
        private BoxCollider _collider;

        public static void SetSelectedNode(BFFocusNavigation selectedFocus)
        {
            // The previous node gets a deselect event first; selectedFocus must not be null, since
            // its gameObject is read.
            if (selectedNode != null)
            {
                ExecuteEvents.Execute<IDeselectHandler>(selectedNode.gameObject, null, ExecuteEvents.deselectHandler);
            }

            selectedNode = selectedFocus;
            ExecuteEvents.Execute<ISelectHandler>(selectedNode.gameObject, null, ExecuteEvents.selectHandler);
        }

        public void OnEnable()
        {
            InitParentNode();
        }

        public void OnDisable()
        {
            // Removing the node on disable keeps inactive nodes out of the parent's sibling
            // search.
            if (parentNode != null)
            {
                parentNode.children.Remove(this);
            }
        }

        public void ToLeft()
        {
            ToNext(leftNode, isTempLeft);
        }


        public void ToRight()
        {
            ToNext(rightNode, isTempRight);
        }

        public void ToUp()
        {
            ToNext(upNode, isTempUp);
        }

        public void ToDown()
        {
            ToNext(downNode, isTempDown);
        }

        /// <summary>
        /// onClick runs first, then onClickCallBack with this node; either may be null.
        /// </summary>
        public override void OnClick()
        {
            if (onClick != null)
            {
                onClick();
            }
            if (onClickCallBack != null)
            {
                onClickCallBack(this);
            }
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (getFocus != null)
            {
                getFocus();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (lostFocus != null)
                lostFocus();
        }

        //下一个节点
        private void ToNext(BFFocusNavigation nextNode, FindHandle findNext)
        {
            BFFocusNavigation targetNode = null;
            // An explicit neighbor wins, and only when it is null does FindNode search by
            // position. If nothing is found, the selection is unchanged.
            if (nextNode == null)
            {
                targetNode = FindNode(this, findNext);
            }
            else
            {
                targetNode = nextNode;
            }

            if (targetNode != null)
            {
                // The deselect event goes to this node's own object, not to selectedNode.
                ExecuteEvents.Execute<IDeselectHandler>(gameObject, null, ExecuteEvents.deselectHandler);

                selectedNode = targetNode;
                ExecuteEvents.Execute<ISelectHandler>(targetNode.gameObject, null, ExecuteEvents.selectHandler);
            }
        }

        private void InitParentNode()
        {
            // The search starts at the parent transform, so a node never registers with itself.
            parentNode = this.FindComponentInParent<BFFocusNavigation>();
            if (parentNode != null)
            {
                parentNode.children.Add(this);
            }
        }

        private T FindComponentInParent<T>() where T : MonoBehaviour
        {
            Transform curTrans = transform;
            T target = null;
            while (target == null && curTrans != null)
            {
                curTrans = curTrans.parent;
                if (curTrans == null)
                {
                    return target;
                }
                target = curTrans.GetComponent<T>();
            }
            return target;
        }

        private BFFocusNavigation FindNode(BFFocusNavigation currentNode, FindHandle isNodeHandle)
        {
            if (currentNode == null)
            {
                return null;
            }
            // If no sibling of currentNode fits, the search climbs and tries the siblings of its
            // parent, ending with null at the root.
            BFFocusNavigation tempNode = FindNodeInBrothers(currentNode, isNodeHandle);
            if (tempNode == null)
            {
                return FindNode(currentNode.parentNode, isNodeHandle);
            }
            BFFocusNavigation lastNode = tempNode;
            // Example: if the found node has defaultNode B and B has defaultNode C, focus goes to
            // C.
            while (lastNode.defaultNode != null)
            {
                lastNode = lastNode.defaultNode;
            }
            return lastNode;
        }


        private BFFocusNavigation FindNodeInBrothers(BFFocusNavigation currentNode, FindHandle isNodeHandle)
        {
            // Siblings are searched only under an existing parent that is focus-active and whose
            // own object is active (activeSelf, not activeInHierarchy).
            if (currentNode.parentNode == null || !currentNode.parentNode.isFocusActive
                || !currentNode.parentNode.gameObject.activeSelf
                )
            {
                return null;
            }

            BFFocusNavigation temp = null;
            for (int i = 0; i < currentNode.parentNode.children.Count; i++)
            {
                BFFocusNavigation tempIn = currentNode.parentNode.children[i];
                // The exclusion compares against this, which on climbed levels is the starting
                // node rather than currentNode.
                if (tempIn == null || tempIn == this)
                    continue;
                if (!tempIn.isFocusActive || !tempIn.gameObject.activeSelf)
                    continue;
                // Each remaining sibling is tested against the best so far and replaces it when
                // the test passes; the result is the last sibling in list order that passed.
                if (isNodeHandle(tempIn, temp, currentNode))
                {
                    temp = tempIn;
                }
            }
            return temp;
        }

        /// <summary>
        /// Left test. With no best yet, the candidate only has to be left of currentNode. After
        /// that, it wins if it lies in x between the best and currentNode, or if it has exactly the
        /// same x as the best but less vertical distance to currentNode; the higher y wins a full
        /// tie. Example: with currentNode at x 0 and the best at x -5, a candidate at x -2 replaces
        /// the best.
        /// </summary>
        private bool isTempLeft(BFFocusNavigation temp, BFFocusNavigation iNode, BFFocusNavigation currentNode)
        {
            float tempX = temp.transform.position.x;
            float tempY = temp.transform.position.y;
            float currentPosX = currentNode.transform.position.x;
            float currentPosY = currentNode.transform.position.y;
            if (iNode == null)
            {
                return tempX < currentPosX;
            }
            float iLeft = iNode.transform.position.x;
            float iPosY = iNode.transform.position.y;
            float offsetNow = Mathf.Abs(tempY - currentPosY);
            float offsetPre = Mathf.Abs(iPosY - currentPosY);
            if ((tempX > iLeft && tempX < currentPosX) || (tempX == iLeft && (offsetNow < offsetPre || (offsetNow == offsetPre && tempY > iPosY))))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of isTempLeft for moving right. The first candidate must be right of currentNode,
        /// and later ones win by being closer in x; exact x ties still prefer less vertical
        /// distance, then the higher y.
        /// </summary>
        private bool isTempRight(BFFocusNavigation temp, BFFocusNavigation iNode, BFFocusNavigation currentNode)
        {
            float tempX = temp.transform.position.x;
            float tempY = temp.transform.position.y;
            float currentPosX = currentNode.transform.position.x;
            float currentPosY = currentNode.transform.position.y;
            if (iNode == null)
            {
                return tempX > currentPosX;
            }
            float iLeft = iNode.transform.position.x;
            float iPosY = iNode.transform.position.y;
            float offsetNow = Mathf.Abs(tempY - currentPosY);
            float offsetPre = Mathf.Abs(iPosY - currentPosY);
            if ((tempX < iLeft && tempX > currentPosX) || (tempX == iLeft && (offsetNow < offsetPre || (offsetNow == offsetPre && tempY > iPosY))))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Up test on world y. The first candidate must be above currentNode, and later ones win by
        /// lying between currentNode and the best. On exactly the same y, less horizontal distance
        /// wins, then the larger x.
        /// </summary>
        private bool isTempUp(BFFocusNavigation temp, BFFocusNavigation iNode, BFFocusNavigation currentNode)
        {
            float tempX = temp.transform.position.x;
            float tempY = temp.transform.position.y;
            float currentPosX = currentNode.transform.position.x;
            float currentPosY = currentNode.transform.position.y;
            if (iNode == null)
            {
                return tempY > currentPosY;
            }
            float iLeft = iNode.transform.position.x;
            float iPosY = iNode.transform.position.y;
            float offsetNow = Mathf.Abs(tempX - currentPosX);
            float offsetPre = Mathf.Abs(iLeft - currentPosX);
            if ((tempY < iPosY && tempY > currentPosY) || (tempY == iPosY && (offsetNow < offsetPre || (offsetNow == offsetPre && tempX > iLeft))))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of isTempUp for moving down, with the same tie rules on x.
        /// </summary>
        private bool isTempDown(BFFocusNavigation temp, BFFocusNavigation iNode, BFFocusNavigation currentNode)
        {
            float tempX = temp.transform.position.x;
            float tempY = temp.transform.position.y;
            float currentPosX = currentNode.transform.position.x;
            float currentPosY = currentNode.transform.position.y;
            if (iNode == null)
            {
                return tempY < currentPosY;
            }
            float iLeft = iNode.transform.position.x;
            float iPosY = iNode.transform.position.y;
            float offsetNow = Mathf.Abs(tempX - currentPosX);
            float offsetPre = Mathf.Abs(iLeft - currentPosX);
            if ((tempY > iPosY && tempY < currentPosY) || (tempY == iPosY && (offsetNow < offsetPre || (offsetNow == offsetPre && tempX > iLeft))))
            {
                return true;
            }
            return false;
        }
    }
}
