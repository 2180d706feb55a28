/*
 * Moves the object with the mouse while a UI drag is in progress: a coroutine samples the mouse
 * each frame into pos, and OnDrag subtracts pos from the position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseDrag : MonoBehaviour,IBeginDragHandler, IDragHandler, IEndDragHandler
{
    
    bool _isDrag = false;
    bool _isMouseDown = false;
    public void OnBeginDrag(PointerEventData eventData)
    {
        StartCoroutine("PosUpdate");
        _isDrag = true;
        
        // Delays the first offset by one frame so that lastMousePosition is sampled before it is
        // used. Example: a move from x 100 to 110 gives pos.x -10 and shifts the object by +10.
        StartCoroutine(OpenIsMouseDown());
    }
    //获取鼠标偏移位置
    Vector3 pos;
    Vector3 lastMousePosition;
    IEnumerator PosUpdate()
    {
        while (true) 
        {
            if (_isDrag) 
            {
                if (_isMouseDown) 
                {
                    pos = lastMousePosition - Input.mousePosition;
                }
                lastMousePosition = Input.mousePosition;
            }
            yield return null;
        }
    }
    IEnumerator OpenIsMouseDown() 
    {
        yield return 0;
        _isMouseDown = true;

    }
    public void OnDrag(PointerEventData eventData)
    {//拖拽中
        transform.position -= pos;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        //停止拖拽
        _isDrag = false;
        _isMouseDown = false;
        StopCoroutine("PosUpdate");
    }
}
