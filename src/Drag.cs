/*
 * Lets the player drag a collider-backed object with the mouse and reacts when it reaches
 * scene-specific areas. OnMouseDown records the gap between the object and the pointer, hides the
 * cursor and raises ActionDownEvent. OnMouseDrag then moves the object every frame, raises
 * ActionMoveEvent and tests the object's name and world position against fixed rectangles. Item,
 * bowl and pan drops remove this component and notify a scene controller, while the Mechine and
 * RollerPin checks toggle animator bools and, for Mechine, the shared GameManager mixing flag. The
 * cursor is shown again on release or when the component is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity only sends OnMouseDown, OnMouseDrag and OnMouseUp to objects with a collider, so the
/// attribute makes sure a BoxCollider is present.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
    /// <summary>
    /// Only its z is read, as the depth passed to ScreenToWorldPoint in both OnMouseDown and
    /// OnMouseDrag.
    /// </summary>
    private Vector3 screenPoint;

    /// <summary>
    /// World-space gap between the object and the pointer at press time; adding it back while
    /// dragging keeps the grab point under the cursor. For example, an object at (1, 0) and a
    /// pointer at (0.5, 0.2) give (0.5, -0.2), so a pointer at (2, 1) puts the object at (2.5,
    /// 0.8).
    /// </summary>
    private Vector3 offset;

    #region Action
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;

    // MouseDown
    private void OnMouseDown()
    {
        //鼠标的三维屏幕坐标转换为世界三维坐标
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        // Hidden for the whole drag; OnMouseUp or OnDestroy shows it again.
        Cursor.visible = false;
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }

        // Plays the named sound effect on every press, after any down-event handlers have run.
        SoundManager.PlaySfx("DragitemClick");

    }

    // MouseUp
    private void OnMouseUp()
    {
        Cursor.visible = true;
    }

    // A drop zone removes this component while the mouse is still held, so no MouseUp comes.
    private void OnDestroy()
    {
        Cursor.visible = true;
    }

    /// <summary>
    /// Called by Unity every frame while the button stays held after a press on this collider; the
    /// position is updated first, so the zone tests below see this frame's position.
    /// </summary>
    private void OnMouseDrag()
    {
        // 将鼠标的XY坐标转换为世界坐标系下的坐标
        Vector3 mousePosition_World = new Vector3(
            Input.mousePosition.x, 
            Input.mousePosition.y, 
            screenPoint.z);

        // 获取想要移动物体的世界坐标系下的坐标
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(mousePosition_World) + offset;

        // 使物体世界坐标系下的坐标变为想要的坐标
        transform.position = curPosition;

        
        

        // Raised after the move, so handlers read the updated transform.position.
        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }

        #region For Scene 3

        // Zones are chosen by the GameObject name, so renaming an object in the scene silently
        // disables its check.
        if(this.gameObject.transform.name == "item1")
        {
          
            // Bag area shared by item1 to item6: strictly -4 < x < -0.5 and -0.5 < y < 2 in world
            // units; a point such as (-2, 1) is inside, (-0.5, 1) is not.
            if (gameObject.transform.position.x < -0.5f)
            {
                if (gameObject.transform.position.x > -4f)
                {
                    if(gameObject.transform.position.y < 2f)
                    {
                        if(gameObject.transform.position.y > -0.5f)
                        {
                            // Destroy is deferred to the end of the frame, so this call still
                            // finishes; after that no further drag callbacks arrive for this
                            // component, OnDestroy restores the cursor, and the drop is reported
                            // just once.
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<scene3>().Item1DragActivity();
                            Debug.Log("i'm in the bag area.");
                            
                        }
                    }
                }
            }
        }
        else if (this.gameObject.transform.name == "item2")
        {
           
            if (gameObject.transform.position.x < -0.5f)
            {
                if (gameObject.transform.position.x > -4f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -0.5f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<scene3>().Item2DragActivity();
                        }
                    }
                }
            }

        }
        else if (this.gameObject.transform.name == "item3")
        {
            
            if (gameObject.transform.position.x < -0.5f)
            {
                if (gameObject.transform.position.x > -4f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -0.5f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<scene3>().Item3DragActivity();
                        }
                    }
                }
            }

        }
        else if (this.gameObject.transform.name == "item4")
        {
          
            if (gameObject.transform.position.x < -0.5f)
            {
                if (gameObject.transform.position.x > -4f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -0.5f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<scene3>().Item4DragActivity();
                        }
                    }
                }
            }

        }
        else if (this.gameObject.transform.name == "item5")
        {
           
            if (gameObject.transform.position.x < -0.5f)
            {
                if (gameObject.transform.position.x > -4f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -0.5f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<scene3>().Item5DragActivity();
                        }
                    }
                }
            }

        }
        else if (this.gameObject.transform.name == "item6")
        {
           
            if (gameObject.transform.position.x < -0.5f)
            {
                if (gameObject.transform.position.x > -4f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -0.5f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene3").GetComponent<scene3>().Item6DragActivity();
                        }
                    }
                }
            }
        }

        else if(this.gameObject.transform.name == "Mechine")
        {

            // Unlike the bag drops, this keeps the component and re-tests every frame: inside -2 <
            // x < 2 and -2 < y < 2 the shared mixing flag and the M2 Mix bool turn on, and any
            // frame outside turns both off again. Releasing the mouse changes neither, so they
            // keep the last frame's value.
            if (gameObject.transform.position.x < 2f)
            {
                if (gameObject.transform.position.x > -2f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -2f)
                        {
                            GameManager.Instance.b_mixing = true;
                            GameObject.Find("M2").GetComponent<Animator>().SetBool("Mix", true);
                        }
                        else
                        {
                            GameManager.Instance.b_mixing = false;
                            GameObject.Find("M2").GetComponent<Animator>().SetBool("Mix", false);
                        }
                    }
                    else
                    {
                        GameManager.Instance.b_mixing = false;
                        GameObject.Find("M2").GetComponent<Animator>().SetBool("Mix", false);
                    }
                }
                else
                {
                    GameManager.Instance.b_mixing = false;
                    GameObject.Find("M2").GetComponent<Animator>().SetBool("Mix", false);
                }
            }
            else
            {
                GameManager.Instance.b_mixing = false;
                GameObject.Find("M2").GetComponent<Animator>().SetBool("Mix", false);
            }


        }
        #endregion


        #region For Scene4
        // A separate if chain from the Scene3 block, but names are exclusive, so at most one block
        // acts per object.
        if (this.gameObject.transform.name == "bowl")
        {
            // Bowl drop area: 1 < x < 4 and -2 < y < 2, then handled like the bag drops.
            if (gameObject.transform.position.x > 1f)
            {
                if (gameObject.transform.position.x < 4f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -2f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene4").GetComponent<Scene4>().BowlDragActivity();
                        }
                    }
                }
            }
        }
        else if(this.gameObject.transform.name == "RollerPin") {

            Debug.Log("Roling out");


           // Rolling follows the pin each frame: true only while 8 < x < 12 and -2 < y < 2, false
           // as soon as it leaves; e.g. x = 10, y = 0 animates, x = 12 stops.
           if(gameObject.transform.position.x < 12f)
            {
                if (gameObject.transform.position.x > 8f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -2f)
                        {
                            Debug.Log("Roling in");
                            GameObject.Find("RollerLayer (1)").GetComponent<Animator>().SetBool("Rolling", true);
                        }
                        else
                        {
                            GameObject.Find("RollerLayer (1)").GetComponent<Animator>().SetBool("Rolling", false);
                        }
                    }
                    else
                    {
                        GameObject.Find("RollerLayer (1)").GetComponent<Animator>().SetBool("Rolling", false);
                    }
                }
                else
                {
                    GameObject.Find("RollerLayer (1)").GetComponent<Animator>().SetBool("Rolling", false);
                }
            }
            else
            {
                GameObject.Find("RollerLayer (1)").GetComponent<Animator>().SetBool("Rolling", false);
            }

        }
        else if(this.gameObject.transform.name == "Pan")
        {
            // Pan drop area is -4 < x < 0 and -1.5 < y < 2, narrower at the bottom than the other
            // zones; it reports to the Scene6 object's ShowBtnHint rather than a Scene4 handler.
            if (gameObject.transform.position.x < 0f)
            {
                if (gameObject.transform.position.x > -4f)
                {
                    if (gameObject.transform.position.y < 2f)
                    {
                        if (gameObject.transform.position.y > -1.5f)
                        {
                            Destroy(gameObject.GetComponent<Drag>());
                            GameObject.Find("Scene6").GetComponent<Scene6>().ShowBtnHint();
                        }
                    }
                }
            }
        }
        #endregion
    }

    #endregion



}
