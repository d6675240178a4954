/*
 * Lets a formation button be dragged onto another formation button so the two swap places. When a
 * drag starts, a clone is left in the original slot as a placeholder and the dragged object
 * follows the pointer. On release, a 2D hit test finds what lies under the pointer. The object
 * then either swaps position, parent and list entry with another Formation member, or snaps back
 * to the placeholder. Afterwards every Formation entry is relabelled by its list index.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class DragPic : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    /// <summary>
    /// List order decides each slot's row label after a drop.
    /// </summary>
    public List<Button> Formation;

    /// <summary>
    /// Placeholder clone that lives from OnBeginDrag until OnEndDrag destroys it.
    /// </summary>
    GameObject initObj;

    Camera canvasCamera;

    /// <summary>
    /// 开始拖拽
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {

        // Slots whose ImageBox sqlId is -1 cannot be dragged; all three handlers repeat this
        // check.
        if (GetComponent<ImageBox>().sqlId == -1)
            return;
        canvasCamera = Camera.main;

        // The clone is made before the collider is disabled, so the placeholder keeps a live
        // collider and DragPic. Because it is not in Formation, dropping back on the original slot
        // takes the snap-back path.
        initObj = Instantiate(gameObject);
        initObj.transform.SetParent(transform.parent);
        initObj.transform.localScale = Vector3.one; //支援点请不要调整
        initObj.transform.position = transform.position;

        ImageBoxArgs args = new ImageBoxArgs();
        args.centertext = gameObject.GetComponent<ImageBox>().centertext.text;
        initObj.GetComponent<ImageBox>().Init(args);

        // Moving to the grandparent takes the dragged object out of its slot's container while it
        // follows the pointer.
        transform.SetParent(transform.parent.parent);

        this.gameObject.GetComponent<Button>().enabled = false;
        // With its collider off, TouchChecker cannot hit the dragged object itself on release.
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;

    }

    /// <summary>
    /// 拖拽中
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {

        if (GetComponent<ImageBox>().sqlId == -1)
            return;
        gameObject.transform.position = canvasCamera.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// 结束拖拽
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {

        if (GetComponent<ImageBox>().sqlId == -1)
            return;
        GameObject ob = TouchChecker(Input.mousePosition);

        // The target must be an enabled DragPic that is also listed in Formation.
        if (ob && ob.GetComponent<DragPic>() && ob.GetComponent<DragPic>().enabled && Formation.Exists(b => b.gameObject == ob))
        {
            for (int i = 0; i < Formation.Count; i++)
            {
                if (Formation[i].gameObject == ob)
                {
                    //支援点请不要调整
                    Vector3 temporary = initObj.transform.position;
                    // The placeholder's position and parent are the dragged object's original slot
                    // and are read before anything moves.
                    Transform ParentTransform = initObj.transform.parent;
                    Button temporaryBut = gameObject.GetComponent<Button>();
                    Transform ParentTransform2 = ob.transform.parent;
                    for (int j = 0; j < Formation.Count; j++)
                    {
                        if (Formation[j].gameObject == gameObject)
                        {
                            Formation[j].gameObject.transform.position = ob.transform.position;
                            Formation[j].gameObject.transform.SetParent(ParentTransform2);
                            // The dragged object's entry j now holds the target's button; entry i
                            // gets the dragged button below, so the two list entries are swapped.
                            Formation[j] = ob.GetComponent<Button>();
                            break;
                        }
                    }

                    Formation[i].gameObject.transform.position = temporary;
                    Formation[i].gameObject.transform.SetParent(ParentTransform);
                    Formation[i] = temporaryBut;
                    gameObject.GetComponent<Button>().enabled = true;
                    this.gameObject.GetComponent<BoxCollider2D>().enabled = true;

                    //新手引导，所有的阵型都重置成功
                   if (PlayerPrefs.GetString("BeginnerGuide") == "true")
                   {
                        MVC.SendEvent("E_NextGuide");
                   }
                        
                    break;
                }

            }
            // The placeholder is only needed until the swap is done.
            Destroy(initObj);

        }
        else
        {
            this.gameObject.GetComponent<Button>().enabled = true;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
            // No valid target: the object returns to the placeholder's position and parent, which
            // is its original slot.
            gameObject.transform.position = initObj.transform.position;
            gameObject.transform.SetParent(initObj.transform.parent);
            Destroy(initObj);
        }

        for (int i = 0; i < Formation.Count; i++)
        {
            ImageBoxArgs args = new ImageBoxArgs();
            // Labels follow list index, not object. With four entries, indices 0 and 1 read front
            // row and 2 and 3 read back row.
            args.centertext = (i > 1 ? "后排" : "前排");
            Formation[i].GetComponent<ImageBox>().change(args);
        }
        canvasCamera = null;    //支援点请不要调整
    }

    /// <summary>
    /// UGUI 检测UI碰撞
    /// </summary>
    public GameObject TouchChecker(Vector3 mouseposition)
    {

        // Converts the screen point to world space through the main camera and drops z. It returns
        // the object of a collider overlapping that point, or null when none does.
        Vector3 pos = Camera.main.ScreenToWorldPoint(mouseposition);
        Vector2 pos2 = new Vector2(pos.x, pos.y);
        if (Physics2D.OverlapPoint(pos2))
        {
            return Physics2D.OverlapPoint(pos2).gameObject;
        }
        else
        {
            return null;
        }
    }


}
