/*
 * Shows one of two objects at random and slides it off toward the side the player swipes,
 * reporting through OnObjectMoved whether that side matches the object's own side. After the slide
 * the object is hidden and returned to x 0, ready to be shown again.
 */
using System;
using System.Collections;
using UnityEngine;

public class SwipeGameObjectHandler : MonoBehaviour
{
    public Action<bool> OnObjectMoved;

    [SerializeField]
    private GameObject _LeftSideObject;
    [SerializeField]
    private GameObject _RightSideObject;

    [SerializeField]
    private SwipeGameData _Data;

    private GameObject mActiveObject;

    public void SpawnObject()
    {
        // Range(0, 2) returns 0 or 1, an even split.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            mActiveObject = _LeftSideObject;
        }
        else
        {
            mActiveObject = _RightSideObject;
        }


        mActiveObject.SetActive(true);
    }

    public void MoveObjectRight()
    {
        StartCoroutine(MoveObject(350, mActiveObject == _RightSideObject));
    }

    public void MoveObjectLeft()
    {
        StartCoroutine(MoveObject(-350, mActiveObject == _LeftSideObject));
    }

    public void HideObject()
    {
        mActiveObject.SetActive(false);
    }

    private IEnumerator MoveObject(float endPos, bool isCorrectObject)
    {
        float timer = 0;


        while (timer < _Data.ObjectSwipeAnimTime)
        {
            timer += Time.deltaTime;

            // x follows the curve scaled by 350 or -350; the last frame can push timer past
            // ObjectSwipeAnimTime, so the curve is sampled slightly beyond 1.
            float xPos = endPos * _Data.ObjectSwipeAnimCurve.Evaluate(timer / _Data.ObjectSwipeAnimTime);
            mActiveObject.transform.localPosition = new Vector3(xPos, mActiveObject.transform.localPosition.y);

            yield return null;
        }

        // Reset comes before the callback, so the controller sees the object already hidden.
        ResetObject();
        OnObjectMoved(isCorrectObject);
    }

    private void ResetObject()
    {
        mActiveObject.SetActive(false);
        mActiveObject.transform.localPosition = new Vector3(0f, mActiveObject.transform.localPosition.y);
    }
}
