/*
 * Runs a step-by-step beginner tutorial overlay driven by the BeginGuideInfo static tables. An
 * E_BeginnerGuide event carries a title, which is looked up in BeginGuideInfo1 to get the first
 * step id. Show and then Init lay out the overlay for that step by its type: dialog, click target,
 * highlighted area, camp panel or swipe hand. E_NextGuide goes through OnClickOutside, which hides
 * the pieces, fades out and starts the play coroutine. After the step's time, play either moves to
 * the next consecutive id when goOn is 1 or hides the view. GuideId, cilckCoords and the Hand and
 * Circle instances carry state between these calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using DG.Tweening;
using System;
using Spine.Unity;
public class BeginnerGuide : View
{   
    /// <summary>
    /// Title from the last E_BeginnerGuide event; it is used only as the key into BeginGuideInfo1.
    /// </summary>
    string title;
    /// <summary>
    /// Id of the step on screen and the key into BeginGuideInfo. play adds one to it per step, so
    /// chained steps need consecutive ids.
    /// </summary>
    int GuideId=1;
    [SerializeField]
    GameObject Img_DialogBox;       //对话框
    [SerializeField]
    GameObject brightPlane;   //剪切半透明材质+光圈自适应大小
    [SerializeField]
    GameObject Img_Click;     //按钮 
    [SerializeField]
    Text txt_DialogBox;       //对话内容
    [SerializeField]
    GameObject tx_Circle;     //Img_Click下的圆圈特效
    [SerializeField]
    GameObject tx_Hand;       //Img_Click下的手特效
    [SerializeField]
    GameObject arrow;      //对话框下的箭头
    [SerializeField]
    GameObject lightspot;   //自适应大小光圈怪物布阵英雄布阵下，都可以
    /// <summary>
    /// Cached in Awake; type 3 steps size and place the light spot through it.
    /// </summary>
    RectTransform lightspotTransform;
    [SerializeField]
    GameObject camp;
    [SerializeField]
    GameObject Plane; //半透明遮罩           
    [SerializeField]
    private GameObject Mask;
    private RectTransform mTarget;
    /// <summary>
    /// Instance of tx_Circle made for each type 2 step under Img_Click; the previous instance is
    /// destroyed first, so only one exists at a time.
    /// </summary>
    GameObject Circle;      //特效圆圈
    /// <summary>
    /// Instance of tx_Hand made by type 2 or type 5 steps; every Init destroys the previous one
    /// before the new layout.
    /// </summary>
    GameObject Hand;        //手
    RectTransform ImgRectTransform;//点击区域矩形
    /// <summary>
    /// The last cilckCoord split on '_': [0] and [1] are an x and y scale, [2] and [3] an x and y
    /// position. Type 2 and type 3 both overwrite it.
    /// </summary>
    private string[] cilckCoords;//点击坐标字符串
    /// <summary>
    /// Must name the same events as RegisterEvents, so the view stops listening to all three.
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_BeginnerGuide");
        AttentionEvents.Remove("E_NextGuide");
        AttentionEvents.Remove("E_NextGuideClose");
    }
    public override string Name
    {
        get { return "V_BeginnerGuide"; }
    }
    /// <summary>
    /// These three names are the ones HandleEvent switches on; a new case needs an entry here and
    /// in UnRegisterEvents.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_BeginnerGuide");
        AttentionEvents.Add("E_NextGuide");
        AttentionEvents.Add("E_NextGuideClose");
    }

    /// <summary>
    /// E_BeginnerGuide starts a guide from a title, E_NextGuide ends the current step and schedules
    /// the next, and E_NextGuideClose ends the step with no follow-up.
    /// </summary>
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_BeginnerGuide":
                title = data.ToString();
                // An empty title marks the view as closed, so a later E_NextGuide does nothing in
                // OnClickOutside.
                if (string.IsNullOrEmpty(title) || title == null) {
                    close = 1;
                    return;
                }
                // The title picks the first step. For example, if its record has id 12, GuideId
                // becomes 12, and steps 13, 14 and on follow while goOn is 1.
                GuideId = Game.Instance.StaticData.BeginGuideInfo1[title].id;
                // Activating first lets Awake cache canvasGroup and highlightMask before Init uses
                // them when the view starts inactive.
                Show();
                Init(GuideId);
                close = 0;
                break;
            case "E_NextGuide":
                OnClickOutside();
                break;
            case "E_NextGuideClose":
                // Same teardown as OnClickOutside but without the close check, the delay or a next
                // step, so the guide stops at this step while the object stays active.
                highlightMask.isClick = false;
                FadeCloseMenu();
                Img_DialogBox.SetActive(false);
                Img_Click.SetActive(false);
                lightspot.SetActive(false);
                brightPlane.SetActive(false);
                camp.SetActive(false);
                break;
        }
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Caches the components Init relies on, adding a RectTransform to Img_Click and lightspot when
    /// one is missing so the layout code always finds one.
    /// </summary>
    private void Awake()
    {
        //点击
        if (Img_Click.GetComponent<RectTransform>() == null)
        {
            Img_Click.AddComponent<RectTransform>();
        }
        ImgRectTransform = Img_Click.GetComponent<RectTransform>();
        //光圈
        if (lightspot.GetComponent<RectTransform>() == null)
        {
            lightspot.AddComponent<RectTransform>();
        }
        lightspotTransform = lightspot.GetComponent<RectTransform>();
        canvasGroup = gameObject.GetComponent<CanvasGroup>();
        highlightMask = Plane.GetComponent<GuideHighlightMask>();
        // Starting with isClick false makes the mask catch every click until a type 2 step opens
        // its hole.
        highlightMask.isClick = false;
    }
    /// <summary>
    /// Set to 0 at the start of each Init and faded back to 1 by FadeOpenMenu, so every step fades
    /// in.
    /// </summary>
    CanvasGroup canvasGroup;
    /// <summary>
    /// GuideHighlightMask on Plane; while its isClick is true, clicks get through only inside its
    /// arrow rectangle.
    /// </summary>
    GuideHighlightMask highlightMask;
    /// <summary>
    /// Unregisters so MVC keeps no reference to a destroyed view.
    /// </summary>
    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    /// <summary>
    /// 初始化新手引导界面数据
    /// </summary>
    public void Init(int id)
    {
        canvasGroup.alpha = 0;
        // Both callers pass GuideId as id, so this saves the step being shown.
        PlayerPrefs.SetInt("GuideId", GuideId);
        int type = Game.Instance.StaticData.BeginGuideInfo[id].type;
        camp.SetActive(false);
        // Plane is turned on for every type; only type 5 turns it off again.
        Plane.SetActive(true);   
        if (Hand != null)
        {
            GameObject.DestroyObject(Hand);
        }
        switch (type)
        {
            #region 1
            case 1:
                FadeOpenMenu();
                Img_DialogBox.SetActive(true);
                Img_Click.SetActive(false);
                lightspot.SetActive(false);
                brightPlane.SetActive(false);
                txt_DialogBox.text = Game.Instance.StaticData.BeginGuideInfo[id].dialogue;
                // A zero scale hides the arrow. Types 1 and 4 and most type 3 steps do this, while
                // type 2 sets a visible scale.
                arrow.transform.localScale = new Vector2(0, 0);
                break;
            #endregion
            #region 2
            case 2:
                // Steps 18 and 30 get a wide arrow size of (10,1) instead of (1.2,1.1).
                if (Game.Instance.StaticData.BeginGuideInfo[id].id == 18|| Game.Instance.StaticData.BeginGuideInfo[id].id == 30) {
                    arrow.GetComponent<RectTransform>().sizeDelta = new Vector2(10, 1);
                } else {
                    arrow.GetComponent<RectTransform>().sizeDelta = new Vector2(1.2f, 1.1f);
                }
                FadeOpenMenu(Img_DialogBox);
                // A click step shows no dialog, only the click target with its effects.
                Img_DialogBox.SetActive(false);
                Img_Click.SetActive(true);
                lightspot.SetActive(false);
                brightPlane.SetActive(false);
                if (Circle != null)
                {
                    GameObject.DestroyObject(Circle);//特效
                                           
                }

                // Circle and Hand become children of Img_Click at its centre with unit scale, so
                // the cilckCoords scale applied to Img_Click below also sizes them.
                Circle = Instantiate(tx_Circle);
                Circle.transform.SetParent(Img_Click.transform);
                Circle.transform.localPosition = Vector2.zero;
               Circle.transform.localScale = Vector2.one;  //自适应
             
                Hand = Instantiate(tx_Hand);
                Hand.transform.SetParent(Img_Click.transform);
                Hand.transform.localPosition = Vector2.zero;
                Hand.transform.localScale = Vector2.one;
                // Orientation values other than 1, 2 and 3 keep the animation set on the tx_Hand
                // prefab.
                switch (Game.Instance.StaticData.BeginGuideInfo[id].handOrientation)
                {
                    
                    case 1:
                        Hand.transform.GetComponent<SkeletonAnimation>().AnimationName = "finger_animationDown";//向下
                        break;
                    case 2:
                        Hand.transform.GetComponent<SkeletonAnimation>().AnimationName = "finger_animationUp";//向上
                        break;
                    case 3:
                        Hand.transform.GetComponent<SkeletonAnimation>().AnimationName = "finger_interchange";
                        break;
                }

                // For example, "1.5_1.5_-200_120" gives scale (1.5,1.5) and position (-200,120). A
                // string with fewer than four parts makes the index throw, and a non-number part
                // makes float.Parse throw.
                string clickcoord = Game.Instance.StaticData.BeginGuideInfo[id].cilckCoord;
                cilckCoords= clickcoord.Split('_');

                // These steps place the target from the top-right corner of the view. Id 39 uses
                // the full width; the others first inset the view horizontally by Util.Adapt() on
                // both sides.
                if(Game.Instance.StaticData.BeginGuideInfo[id].id == 4|| Game.Instance.StaticData.BeginGuideInfo[id].id == 7 || Game.Instance.StaticData.BeginGuideInfo[id].id == 10 
                    || Game.Instance.StaticData.BeginGuideInfo[id].id == 13|| Game.Instance.StaticData.BeginGuideInfo[id].id == 15 || Game.Instance.StaticData.BeginGuideInfo[id].id == 22
                    || Game.Instance.StaticData.BeginGuideInfo[id].id == 23 || Game.Instance.StaticData.BeginGuideInfo[id].id == 24 || Game.Instance.StaticData.BeginGuideInfo[id].id == 28
                    || Game.Instance.StaticData.BeginGuideInfo[id].id == 39) {
                    if (Game.Instance.StaticData.BeginGuideInfo[id].id == 39) {
                        GetComponent<RectTransform>().offsetMax =  new Vector2( 0,0);
                        GetComponent<RectTransform>().offsetMin =  new Vector2( 0,0);
                    } else {
                        // With a = 40, offsetMin becomes (40,0) and offsetMax (-40,0), moving each
                        // side edge 40 units inward.
                        int a = Util.Adapt();
                        GetComponent<RectTransform>().offsetMax =  new Vector2( -a,0);
                        GetComponent<RectTransform>().offsetMin =  new Vector2( a,0);
                    }
                    
                    // Anchors the click rect to the top-right corner. Setting offsetMax and
                    // offsetMin to the same (x,y) then gives it zero size at that offset from the
                    // corner.
                    ImgRectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0, 0);
                    ImgRectTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
                    ImgRectTransform.offsetMax = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                    ImgRectTransform.offsetMin = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                    Img_Click.transform.localScale = new Vector2(float.Parse(cilckCoords[0]), float.Parse(cilckCoords[1]));
                    arrow.transform.localScale = new Vector2(1.8f,1.5f);
                } else if(Game.Instance.StaticData.BeginGuideInfo[id].id == 59){
                    int a = Util.Adapt();
                    GetComponent<RectTransform>().offsetMax =  new Vector2( -a,0);
                    GetComponent<RectTransform>().offsetMin =  new Vector2( a,0);
                    ImgRectTransform.anchorMax = new Vector2(0, 0.5f);
				    ImgRectTransform.anchorMin = new Vector2(0, 0.5f);
                    ImgRectTransform.offsetMax = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                    ImgRectTransform.offsetMin = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                    Img_Click.transform.localScale = new Vector2(float.Parse(cilckCoords[0]), float.Parse(cilckCoords[1]));
                    arrow.transform.localScale = new Vector2(1.8f,1.5f);
                } else {
                    // All other click steps are placed relative to the view centre.
                    ImgRectTransform.anchorMax = new Vector2(0.5f,0.5f);
                    ImgRectTransform.anchorMin = new Vector2(0.5f,0.5f);
                    // For these steps, the position is nudged according to the saved "scale"
                    // setting.
                    if(Game.Instance.StaticData.BeginGuideInfo[id].id == 5 || Game.Instance.StaticData.BeginGuideInfo[id].id == 8 || Game.Instance.StaticData.BeginGuideInfo[id].id == 11
                    || Game.Instance.StaticData.BeginGuideInfo[id].id == 14|| Game.Instance.StaticData.BeginGuideInfo[id].id == 16 ||  Game.Instance.StaticData.BeginGuideInfo[id].id == 29 
                     || Game.Instance.StaticData.BeginGuideInfo[id].id == 43 || Game.Instance.StaticData.BeginGuideInfo[id].id == 44 || Game.Instance.StaticData.BeginGuideInfo[id].id == 45
                     || Game.Instance.StaticData.BeginGuideInfo[id].id == 47 || Game.Instance.StaticData.BeginGuideInfo[id].id == 48 ||  Game.Instance.StaticData.BeginGuideInfo[id].id == 49|| Game.Instance.StaticData.BeginGuideInfo[id].id == 51
                     || Game.Instance.StaticData.BeginGuideInfo[id].id == 53 || Game.Instance.StaticData.BeginGuideInfo[id].id == 54|| Game.Instance.StaticData.BeginGuideInfo[id].id == 62
                     || Game.Instance.StaticData.BeginGuideInfo[id].id == 61 ||  Game.Instance.StaticData.BeginGuideInfo[id].id == 67 || Game.Instance.StaticData.BeginGuideInfo[id].id == 109
                     || Game.Instance.StaticData.BeginGuideInfo[id].id == 110) {
                        // Setting 1 uses the table position as it is.
                        if(PlayerPrefs.GetInt("scale")==1) {
                            Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                        } else if(PlayerPrefs.GetInt("scale")==2) { 
                            if(Game.Instance.StaticData.BeginGuideInfo[id].id == 43|| Game.Instance.StaticData.BeginGuideInfo[id].id == 44 || Game.Instance.StaticData.BeginGuideInfo[id].id == 45
                               ||Game.Instance.StaticData.BeginGuideInfo[id].id == 49 || Game.Instance.StaticData.BeginGuideInfo[id].id == 67 || Game.Instance.StaticData.BeginGuideInfo[id].id == 109 
                               || Game.Instance.StaticData.BeginGuideInfo[id].id == 110 ) {
                                Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2])+8, float.Parse(cilckCoords[3]));
                            } else if(Game.Instance.StaticData.BeginGuideInfo[id].id == 51 || Game.Instance.StaticData.BeginGuideInfo[id].id == 53) {
                            Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2])-5, float.Parse(cilckCoords[3]));
                            } else if(Game.Instance.StaticData.BeginGuideInfo[id].id == 47 || Game.Instance.StaticData.BeginGuideInfo[id].id == 48 
                                      || Game.Instance.StaticData.BeginGuideInfo[id].id == 61 || Game.Instance.StaticData.BeginGuideInfo[id].id == 62) {
                            Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]) + 10, float.Parse(cilckCoords[3])+10);
                            } else {
                            Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3])+5);
                            }
                        } else if(PlayerPrefs.GetInt("scale")==3) { 
                             if(Game.Instance.StaticData.BeginGuideInfo[id].id == 43|| Game.Instance.StaticData.BeginGuideInfo[id].id == 44 || Game.Instance.StaticData.BeginGuideInfo[id].id == 45
                              ||Game.Instance.StaticData.BeginGuideInfo[id].id == 49 || Game.Instance.StaticData.BeginGuideInfo[id].id == 67 || Game.Instance.StaticData.BeginGuideInfo[id].id == 109 
                              || Game.Instance.StaticData.BeginGuideInfo[id].id == 110) {
                                 Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2])+20, float.Parse(cilckCoords[3]));
                            } else if(Game.Instance.StaticData.BeginGuideInfo[id].id == 51 || Game.Instance.StaticData.BeginGuideInfo[id].id == 53) {
                                Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2])-10, float.Parse(cilckCoords[3]));
                            } else if(Game.Instance.StaticData.BeginGuideInfo[id].id == 47 || Game.Instance.StaticData.BeginGuideInfo[id].id == 48 
                                       || Game.Instance.StaticData.BeginGuideInfo[id].id == 61 || Game.Instance.StaticData.BeginGuideInfo[id].id == 62) {
                                Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]) + 20, float.Parse(cilckCoords[3])+30);
                            } else {
                                Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3])+20);
                            }
                        }   
                    } else {
                        // Click steps outside the list use the table position unchanged.
                        Img_Click.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                    }
                    Img_Click.transform.localScale = new Vector2(float.Parse(cilckCoords[0]), float.Parse(cilckCoords[1]));
                    arrow.transform.localScale = new Vector2(1,1);
                }
                
                // OnClickOutside, play and E_NextGuideClose clear this again.
                highlightMask.isClick = true;//仅点击区域可点击
                break;
            #endregion
            #region 3
            case 3:
                FadeOpenMenu();
                Img_DialogBox.SetActive(true);
                Img_Click.SetActive(false);
                brightPlane.SetActive(true);
                lightspot.SetActive(true);
                txt_DialogBox.text = Game.Instance.StaticData.BeginGuideInfo[id].dialogue;
                //这个属性为地图的宽高比
                string briCoord = Game.Instance.StaticData.BeginGuideInfo[id].cilckCoord;
                // Here cilckCoords sizes and places brightPlane: [0] and [1] are its scale, [2]
                // and [3] its position.
                cilckCoords = briCoord.Split('_');//作为透明遮罩宽高比
                brightPlane.transform.localScale = new Vector2(float.Parse(cilckCoords[0]), float.Parse(cilckCoords[1]));
                brightPlane.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                //这个属性为光圈的宽高比与位置
                string broCoord = Game.Instance.StaticData.BeginGuideInfo[id].brightCoord;
                string[] bright = broCoord.Split('_');
                if (Game.Instance.StaticData.BeginGuideInfo[id].id == 82) {
                    // Step 82 pins the light spot to the bottom-right corner, 54 units in from
                    // each edge.
                    lightspotTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0, 0);
                    lightspotTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 0);
                    lightspotTransform.anchoredPosition = new Vector2(-54, 54);
                    lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[2]), float.Parse(bright[3]));
                    lightspot.transform.localScale = new Vector2(1,1);
                } else if(Game.Instance.StaticData.BeginGuideInfo[id].id == 79){
                    // Step 79 pins it to the bottom-left corner, 240 units right and 180 up.
                    lightspotTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
                    lightspotTransform.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 0);
                    lightspotTransform.anchoredPosition = new Vector2(240, 180);
                    lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[2]), float.Parse(bright[3]));
                    lightspot.transform.localScale = new Vector2(1,1);
                } else if(Game.Instance.StaticData.BeginGuideInfo[id].id == 46) {
                    if(PlayerPrefs.GetInt("scale")==1) {
                        lightspot.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                        lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[0]), float.Parse(bright[1]));
                        arrow.transform.localScale = new Vector2(0,0);
                    } else if(PlayerPrefs.GetInt("scale")==2) {
                        lightspot.transform.localPosition = new Vector2(float.Parse(cilckCoords[2])+20, float.Parse(cilckCoords[3])+15);
                        lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[0]), float.Parse(bright[1]));
                        arrow.transform.localScale = new Vector2(0,0);
                    } else if(PlayerPrefs.GetInt("scale")==3) {
                        lightspot.transform.localPosition = new Vector2(float.Parse(cilckCoords[2])+30, float.Parse(cilckCoords[3])+30);
                        lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[0]), float.Parse(bright[1]));
                        arrow.transform.localScale = new Vector2(0,0);
                    }
                } else if(Game.Instance.StaticData.BeginGuideInfo[id].id == 3){
                    if(PlayerPrefs.GetInt("scale")==1) {
                        lightspot.transform.localPosition = new Vector2(float.Parse(cilckCoords[2]), float.Parse(cilckCoords[3]));
                        lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[0]), float.Parse(bright[1]));
                        arrow.transform.localScale = new Vector2(0,0);
                    } else if(PlayerPrefs.GetInt("scale")==2) {
                        lightspot.transform.localPosition = new Vector2(float.Parse(cilckCoords[2])+30, float.Parse(cilckCoords[3]));
                        lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[0]), float.Parse(bright[1]));
                        arrow.transform.localScale = new Vector2(0,0);
                    } else if(PlayerPrefs.GetInt("scale")==3) {
                        lightspot.transform.localPosition = new Vector2(float.Parse(cilckCoords[2])+50, float.Parse(cilckCoords[3]));
                        lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[0]), float.Parse(bright[1]));
                        arrow.transform.localScale = new Vector2(0,0);
                    }          
                } else {
                    lightspot.transform.localPosition = new Vector2(float.Parse(bright[2]), float.Parse(bright[3])) ;  // 这个属性为光圈位置     
                    lightspotTransform.sizeDelta = new Vector2(float.Parse(bright[0]), float.Parse(bright[1]));
                    arrow.transform.localScale = new Vector2(0,0);
                }
               
            break;
            #endregion
            #region 4
            case 4:
                // camp is hidden again at the start of every Init and in both teardowns, so it
                // shows only during type 4 steps.
                FadeOpenMenu();
                Img_DialogBox.SetActive(true);
                Img_Click.SetActive(false);
                lightspot.SetActive(false);
                brightPlane.SetActive(false);
                txt_DialogBox.text = Game.Instance.StaticData.BeginGuideInfo[id].dialogue;
                camp.SetActive(true);
                arrow.transform.localScale = new Vector2(0,0);
                break;
            #endregion
            #region 5
            case 5: 
                FadeOpenMenu();
                // Type 5 turns the mask off, so it catches no clicks, and parents a large swipe
                // hand directly to the view at (-100,400).
                Plane.SetActive(false);
                Hand = Instantiate(tx_Hand);
                Hand.transform.SetParent(gameObject.transform);
                Hand.transform.localPosition = new Vector2(-100, 400);
                Hand.transform.localScale = new Vector2(100, 100);
                //向左右
                Hand.transform.GetComponent<SkeletonAnimation>().AnimationName = "finger_interchange";
                break;
            #endregion
        }
    }

    /// <summary>
    /// /背景淡入淡出
    /// </summary>
    public void FadeOpenMenu(GameObject targetGO = null)
    {
        canvasGroup.DOFade(1, 0.5f).SetEase(Ease.InOutSine).SetUpdate(true);
    }

    /// <summary>
    /// Fading only changes alpha; the object stays active until Hide.
    /// </summary>
    public void FadeCloseMenu()
    {
        canvasGroup.DOFade(0, 0.5f).SetEase(Ease.OutSine).SetUpdate(true);
    }
    /// <summary>
    /// Set to 1 by an E_BeginnerGuide with an empty title and back to 0 after Init; while it is 1,
    /// OnClickOutside does nothing.
    /// </summary>
    int close = 0;//当点击过引导但还未关闭，再打开引导时不适用，直接Hide
    /// <summary>
    /// Ends the current step: it closes the mask's hole, fades out, hides every piece and schedules
    /// play after the step's time. It also passes the step id, as a string, to
    /// lorrofenUtil.OnBegin. A "BeginReturn" PlayerPrefs value of 1 blocks it as well.
    /// </summary>
    public void OnClickOutside()
    {
        if (close == 1||PlayerPrefs.GetInt("BeginReturn") == 1) //完成迎接界面点击Img_Ghtzz，突然退出了界面－还会看到引导界面的问题
        {
            return;
        }
        highlightMask.isClick = false;
        // Only the step titled "ClickBack126" sends V_OpenHand, with no data.
        if(Game.Instance.StaticData.BeginGuideInfo[GuideId].title == "ClickBack126") {
            MVC.SendEvent("V_OpenHand", null);
        }
        FadeCloseMenu();
        Img_DialogBox.SetActive(false);
        Img_Click.SetActive(false);
        lightspot.SetActive(false);
        brightPlane.SetActive(false);
        camp.SetActive(false);
        //小游戏固定用户行为

        float time = Game.Instance.StaticData.BeginGuideInfo[GuideId].time;
        StartCoroutine(play(time));
        Game.Instance.lorrofenUtil.OnBegin(Game.Instance.StaticData.BeginGuideInfo[GuideId].id.ToString());
    }

    /// <summary>
    /// 延迟
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator play(float time) {
        yield return new WaitForSeconds(time);
        highlightMask.isClick = false;
        if (Game.Instance.StaticData.BeginGuideInfo[GuideId].goOn ==1) {
            GuideId++;
            Init(GuideId);
        } else {
            PlayerPrefs.SetString("BeginnerGuide","false");
            Hide();//没延时返回去
        }
        
    }

    /// <summary>
    /// Skip path: stores "BegineClose" as "true" and "BeginnerGuide" as "false" in PlayerPrefs,
    /// then hides the view without fading.
    /// </summary>
    public void Close()
    {
        UnityEngine.Debug.Log("点击跳过引导");
        PlayerPrefs.SetString("BegineClose", "true");
        PlayerPrefs.SetString("BeginnerGuide","false");
        Hide();
    }
}
