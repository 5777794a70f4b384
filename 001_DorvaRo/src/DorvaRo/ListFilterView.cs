/*
 * Shows the right-side filter panel by turning one right-nav entry into a dictionary from group
 * headers to their options. It hands that dictionary, with the entry's URL contents, to the
 * BFSideLineContainer on the same object. Its action toggles visibility through SetDisableView.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DorvaRo
{
    public class ListFilterView : BaseView
    {
        //子项的父列表
        Dictionary<RightFilterData, List<RightFilterData>> dic;

        private bool _Start;
        public override void ViewBind()
        {
            base.ViewBind();
            RegisterAction(typeof(ListFilterViewAction).Name);
        }
        public void Start()
        {
            if (_Start) return;
            _Start = true;
        }
        //设置显示
        public void SetContent()
        {
            if (!gameObject.activeInHierarchy)
                gameObject.SetActive(true);
        }

        public void SetDisableView(bool isShow = false)
        {
            gameObject.SetActive(isShow);
        }

        public void SetData(CommonNavLeftData data)
        {
            // Rebuilt on each SetData call. Every key is a new object, so keys never collide even
            // with equal titles. A key carries the entry's nav_id, the group title and the entry's
            // keyname. Each child carries its item's id and title with the group's own keyname.
            dic = new Dictionary<RightFilterData, List<RightFilterData>>();
            for (int i = 0; i < data.list.Length; i++)
            {
                var childList = new List<RightFilterData>();
                for (int j = 0; j < data.list[i].list.Length; j++)
                {
                    RightFilterData rfd = new RightFilterData();
                    rfd.id = data.list[i].list[j].id;
                    rfd.keyname = data.list[i].keyname;
                    rfd.title = data.list[i].list[j].title;
                    childList.Add(rfd);
                }

                RightFilterData dataKey = new RightFilterData();
                dataKey.id = data.nav_id;
                dataKey.title = data.list[i].title;
                dataKey.keyname = data.keyname;
                dic.Add(dataKey, childList);
            }
            GetComponent<BFSideLineContainer>().SetData(dic, data.url.contents);
        }
    }
}
