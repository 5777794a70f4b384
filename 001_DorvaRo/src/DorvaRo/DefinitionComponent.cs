/*
 * Builds the picture-quality list of a pop-up from a panorama movie or live detail response and
 * highlights the entry that matches the player's current quality. Init must run first: it caches
 * the template item and its parent panel and hands the two builders to the controller, which calls
 * them with response data. Each builder reuses the template as the first entry and clones it for
 * every other playable attribute. It then registers the clones with the buttons and pop view,
 * colours the entries and shows the 4k lock when needed. ResetData destroys the clones so the next
 * response starts from the template alone.
 */
using System;

using System.Collections.Generic;

using System.Linq;







using AlvoMex;


using UnityEngine;

using UnityEngine.UI;

using Unitycoding;

using Object = UnityEngine.Object;

using static Services;



namespace DorvaRo

{
    public class DefinitionComponent : PopComponent

    {

        /// <summary>
        /// Row height in panel units; with three entries the pop view's end position gets 3 * 120 =
        /// 360.
        /// </summary>
        private const int height = 120;



        [SerializeField]

        private VideoQuality definitionEnum;



        private List<DefinitionItem> _definitionList;



        private PlayViewDataController _playViewDataController;

        private DefinitionItem definitionItem;

        private Transform definitionPanel;

        /// <summary>
        /// Maps each list index to its plain label; SetItem builds the coloured text from these,
        /// because after the first pass the Text itself already holds colour markup.
        /// </summary>
        Dictionary<int,string> dic=new Dictionary<int, string>();



        public void Init()

        {

            _definitionList = new List<DefinitionItem>();

            _playViewDataController = Singleton<PlayViewDataController>.Instance;

            definitionItem = transform.GetComponentInChildren<DefinitionItem>();

            definitionPanel = definitionItem.transform.parent;

            _playViewDataController.PanoramaDetailMoviePageVOCallBack = PanoramaCallBack2;

            _playViewDataController.DetailLivePageVO = DetailLivePageVOCallBack2;

        }



        public void PanoramaCallBack2(PanoramaDetailMoviePageVO obj)

        {

            // Clones from an earlier call are not destroyed here; that is left to ResetData.
            _definitionList.Clear();

            dic.Clear();



            _definitionList.Add(definitionItem);



            // numPosition becomes the first attribute with a play URL, skipping definition_id 7
            // when the device lacks HD ability. Example: [no URL, id 7, id 3] without HD gives 2.
            // If nothing qualifies, it stays 0.
            int numPosition = 0;



            for (int i = 0; i < obj.data.video_attrs.Length; i++)

            {

                if (!string.IsNullOrEmpty(obj.data.video_attrs[i].play_url))

                {

                    if (obj.data.video_attrs[i].definition_id.Equals("7") && !Services.PublicService.GetHDAbility())

                    {

                        continue;

                    }

                    else

                    {

                        numPosition = i;

                        break;

                    }

                }

            }







            _definitionList[0].Param = obj.data.video_attrs[numPosition].definition_name;



            _definitionList[0].GetComponentInChildren<Text>().text = obj.data.video_attrs[numPosition].definition_name;



            DefinitionItem item = null;

            int loopIndex = 0;



            // Every other attribute with a play URL gets a clone, including an id 7 attribute that
            // was passed over for the first slot.
            for (int i = 0; i < obj.data.video_attrs.Length; i++)

            {

                if (string.IsNullOrEmpty(obj.data.video_attrs[i].play_url) || numPosition == i)

                {

                    continue;



                }



                item = Instantiate(definitionItem);



                item.transform.SetParent(definitionPanel);



                // Clones stack downward from the template: loopIndex 0 goes 120 below it, and
                // loopIndex 1 goes 240 below.
                item.transform.localPosition = new Vector3(definitionItem.transform.localPosition.x,

                    definitionItem.transform.localPosition.y - height * (loopIndex + 1),

                    definitionItem.transform.localPosition.z);

                item.transform.localScale = Vector3.one;

                item.transform.localEulerAngles = Vector3.zero;



                _definitionList.Add(item);



                // Each clone's button joins this component's BFButton items, which ResetData
                // removes again; the last clone ends up as the pop view's _lastButton.
                GetComponent<BFButton>().items.Add(item.GetComponent<BFButton>());



                transform.GetComponent<PopView>()._lastButton = item.GetComponent<BFButton>();



              

                // The list holds the template plus loopIndex earlier clones, so loopIndex + 1 is
                // the clone just added.
                _definitionList[loopIndex + 1].Param = obj.data.video_attrs[i].definition_name;



                _definitionList[loopIndex + 1].GetComponentInChildren<Text>().text = obj.data.video_attrs[i].definition_name;



                loopIndex++;

            }

            definitionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(definitionPanel.GetComponent<RectTransform>().sizeDelta.x,

                height * (loopIndex + 1));

            // The panel's height ends at 0 right after being set to the full size; the full height
            // is kept only in the parent PopView's _endPos.
            definitionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(definitionPanel.GetComponent<RectTransform>().sizeDelta.x,0);

            definitionPanel.parent.GetComponent<PopView>()._endPos=new Vector2(definitionPanel.parent.GetComponent<PopView>()._endPos.x,height*(loopIndex+1));

            // First pass: cache each plain label and hide its lock. Show the lock on a 4k label
            // when the device lacks HD ability and IsLock4K is set. Then empty the fill and make
            // the entry white and clickable.
            for (int i = 0; i < _definitionList.Count; i++)

            {

                dic[i] = _definitionList[i].GetComponentInChildren<Text>().text;

				_definitionList[i].transform.FindChild("LockImage").gameObject.SetActive(false);

				if (dic[i].Equals("4k") && !PublicService.GetHDAbility()) {

					//锁定4K不播放,但依然可以看见锁

					if (_playViewDataController.IsLock4K)

					{

					_definitionList[i].transform.FindChild("LockImage").gameObject.SetActive(true);

					}

				}

                _definitionList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;

                SetItem(_definitionList[i], Color.white, true, i);

            }



            // Param holds the definition name, so the current quality is matched by name; with no
            // match, the first entry is selected instead.
            DefinitionItem defItem = _definitionList.FirstOrDefault(p => p.Param == _playViewDataController.VideoPlayerManager.CurQuality);



            if (defItem == null)

            {

                _definitionList[0].SelectItemButton();

                // The selected entry gets the blue RGB (70, 128, 203) label and is made
                // unclickable.
                SetItem(_definitionList[0], new Color(70 / 255f, 128 / 255f, 203 / 255f), false, 0);

            }

            else

            {

                defItem.SelectItemButton();

                SetItem(defItem, new Color(70 / 255f, 128 / 255f, 203 / 255f), false, _definitionList.IndexOf(defItem));

            }



            // The second pass resets the others to white and clickable. When defItem is null,
            // every entry is skipped, so entry 0 keeps its highlight.
            for (int i = 0; i < _definitionList.Count; i++)

            {

                _definitionList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;



                if (_definitionList[i] == defItem || defItem == null)

                {

                    continue;

                }



                SetItem(_definitionList[i], Color.white, true, i);

            }



            // IsClick stays true until ResetData clears it.
            _playViewDataController.IsClick = true;



        }



        /// <summary>
        /// index must be the item's position in _definitionList, since the label is rebuilt from
        /// dic[index]; the child named Image is tinted white whatever colour the label gets.
        /// </summary>
        private void SetItem(DefinitionItem item, Color color, bool isClicked, int index)

        {

            item.GetComponentInChildren<Text>().text = UnityUtility.ColorString(dic[index], color);

			item.transform.FindChild ("Image").GetComponent<Image> ().color = Color.white;

            item.GetComponent<BFButton>().Clickable = isClicked;

        }



        /// <summary>

        /// 直播详情设置清晰度列表

        /// </summary>

        public void DetailLivePageVOCallBack2(DetailLivePageVO obj)

        {

            // Same steps as PanoramaCallBack2, applied to a live detail response.
            _definitionList.Clear();

            dic.Clear();



            _definitionList.Add(definitionItem);

            int numPosition = 0;



            for (int i = 0; i < obj.data.video_attrs.Length; i++)

            {

                if (!string.IsNullOrEmpty(obj.data.video_attrs[i].play_url))

                {

                    if (obj.data.video_attrs[i].definition_id.Equals("7") && !Services.PublicService.GetHDAbility())

                    {

                        continue;

                    }

                    else

                    {

                        numPosition = i;

                        break;

                    }

                }

            }





            _definitionList[0].Param = obj.data.video_attrs[numPosition].definition_name;

            _definitionList[0].GetComponentInChildren<Text>().text = obj.data.video_attrs[numPosition].definition_name;



            DefinitionItem item = null;

            int loopIndex = 0;



            for (int i = 0; i < obj.data.video_attrs.Length; i++)

            {

                if (string.IsNullOrEmpty(obj.data.video_attrs[i].play_url) || numPosition == i)

                {

                    continue;



                }



                item = Instantiate(definitionItem);



                // Assigning parent keeps the world position, as SetParent does; local position,
                // scale and rotation are overwritten just below anyway.
                item.transform.parent = definitionPanel;



                item.transform.localPosition = new Vector3(definitionItem.transform.localPosition.x,

                    definitionItem.transform.localPosition.y - height * (loopIndex + 1),

                    definitionItem.transform.localPosition.z);

                item.transform.localScale = Vector3.one;

                item.transform.localEulerAngles = Vector3.zero;



                _definitionList.Add(item);



                GetComponent<BFButton>().items.Add(item.GetComponent<BFButton>());



                transform.GetComponent<PopView>()._lastButton = item.GetComponent<BFButton>();



                _definitionList[loopIndex + 1].Param = obj.data.video_attrs[i].definition_name;



                _definitionList[loopIndex + 1].GetComponentInChildren<Text>().text = obj.data.video_attrs[i].definition_name;



                loopIndex++;

            }



            definitionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(definitionPanel.GetComponent<RectTransform>().sizeDelta.x,

                    height * (loopIndex + 1));

            definitionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(definitionPanel.GetComponent<RectTransform>().sizeDelta.x,0);

            definitionPanel.parent.GetComponent<PopView>()._endPos = new Vector2(definitionPanel.parent.GetComponent<PopView>()._endPos.x, height * (loopIndex + 1));









            for (int i = 0; i < _definitionList.Count; i++)

            {

                dic[i] = _definitionList[i].GetComponentInChildren<Text>().text;

				_definitionList[i].transform.FindChild("LockImage").gameObject.SetActive(false);

				if (dic[i].Equals("4k") && !PublicService.GetHDAbility()) {

					//锁定4K不播放,但依然可以看见锁

					if (_playViewDataController.IsLock4K)

					{

					_definitionList[i].transform.FindChild("LockImage").gameObject.SetActive(true);

					}

				}

                _definitionList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;

                SetItem(_definitionList[i], Color.white, true, i);

            }



            DefinitionItem defItem = _definitionList.FirstOrDefault(p => p.Param == _playViewDataController.VideoPlayerManager.CurQuality);



            if (defItem == null)

            {

                _definitionList[0].SelectItemButton();

                SetItem(_definitionList[0], new Color(70 / 255f, 128 / 255f, 203 / 255f), false, 0);

            }

            else

            {

                defItem.SelectItemButton();

                SetItem(defItem, new Color(70 / 255f, 128 / 255f, 203 / 255f), false, _definitionList.IndexOf(defItem));

            }



            for (int i = 0; i < _definitionList.Count; i++)

            {

                _definitionList[i].GetComponent<BFButton>().fillImage.fillAmount = 0;



                if (_definitionList[i] == defItem || defItem == null)

                {

                    continue;

                }



                SetItem(_definitionList[i], Color.white, true, i);

            }

            _playViewDataController.IsClick = true;

        }

        /// <summary>
        /// Walks from the last entry down to index 1, removing each clone's button from items and
        /// destroying the clone, so the template at 0 survives. With four entries it destroys 3, 2
        /// and then 1 before clearing the list.
        /// </summary>
        public void ResetData()

        {

            _playViewDataController.IsClick = false;

            for (int i = _definitionList.Count - 1; i > 0; i--)

            {

                GetComponent<BFButton>().items.Remove(_definitionList[i].gameObject.GetComponent<BFButton>());

                DestroyImmediate(_definitionList[i].gameObject);

            }

            _definitionList.Clear();

        }





    }

}
