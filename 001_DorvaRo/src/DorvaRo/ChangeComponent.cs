/*
 * Each time the panel starts or is re-enabled, it collects its ChangeItem children afresh and
 * selects the first one, which needs at least one such child.
 */
using System.Collections.Generic;



namespace DorvaRo

{

    public class ChangeComponent : PopComponent

    {

        private List<ChangeItem> _definitionList;



        protected override void Start()

        {

            _definitionList = new List<ChangeItem>(transform.GetComponentsInChildren<ChangeItem>());

            _definitionList[0].SelectItemButton();

        }



        void OnEnable()

        {

            _definitionList = new List<ChangeItem>(transform.GetComponentsInChildren<ChangeItem>());

            _definitionList[0].SelectItemButton();

        }



    }

}
