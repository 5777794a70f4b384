/*
 * Back button for the picture player. Its click runs Back, which closes the current view through
 * the UI manager and hides the button. PicturePlayViewAction and PicturePlayView show or hide the
 * button through OpenBtn and CloseBtn, both of which set its fill back to zero. Instance is set in
 * Awake, and those callers use it.
 */
using UnityEngine;
using DorvaRo;

public class PicturePlayBtn : MonoBehaviour {
    
    public enum BtnType
    {
                _backButton = 0,
    }
    
    public static PicturePlayBtn Instance;
    Transform m_MainCamera;
    [SerializeField]
    private BFButton _backButton;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        Init();
        InitClickEvent();
    }
   
    void Init()
    {
    }

    void InitClickEvent()
    {
        _backButton.onClick = () => { Back(false); };
    }

    public void Back(bool isEnd) {
        App.UIMgr.CloseView();
        _backButton.gameObject.SetActive(false);
    }


    public void OpenBtn(BtnType _btnType)
    {
        switch (_btnType)
        {
            case BtnType._backButton:
            // The button starts with an empty fill each time it is shown.
            _backButton.fillImage.fillAmount = 0;
            _backButton.gameObject.SetActive(true);
            break;
            default:
                break;
        }
    }

    public void CloseBtn(BtnType _btnType)
    {
        switch (_btnType)
        {
            case BtnType._backButton:
            _backButton.fillImage.fillAmount = 0;
            _backButton.gameObject.SetActive(false);
            break;
            default:
                break;
        }
    }
}
