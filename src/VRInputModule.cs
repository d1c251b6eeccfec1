/*
 * Replaces the standard module's mouse pointer with a position supplied from outside, so UI
 * raycasts and clicks use that position. The position is set through UpdateCursorPosition. The
 * button states still come from the real mouse buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VRInputModule : StandaloneInputModule
{
    private readonly MouseState m_MouseState = new MouseState();

    private Vector2 m_cursorPos;

    public void UpdateCursorPosition(Vector2 a_pos)
    {
        m_cursorPos = a_pos;
    }


    /// <summary>
    /// Builds the left pointer data from the stored position and raycasts it into the UI. The right
    /// and middle slots are copies of the left data, with only the button changed.
    /// </summary>
    protected override MouseState GetMousePointerEventData(int id = 0)
    {
        // Populate the left button...
        PointerEventData leftData;
        var created = GetPointerData(kMouseLeftId, out leftData, true);

        leftData.Reset();

        // A newly created pointer starts at the stored position, so its first delta is zero
        // instead of a jump from the origin.
        if (created)
            leftData.position = m_cursorPos;

        Vector2 pos = m_cursorPos;
        leftData.delta = pos - leftData.position;
        leftData.position = pos;
        leftData.scrollDelta = Input.mouseScrollDelta;
        leftData.button = PointerEventData.InputButton.Left;
        eventSystem.RaycastAll(leftData, m_RaycastResultCache);
        var raycast = FindFirstRaycast(m_RaycastResultCache);
        leftData.pointerCurrentRaycast = raycast;
        // The shared cache is cleared so the next raycast does not see stale hits.
        m_RaycastResultCache.Clear();

        // copy the apropriate data into right and middle slots
        PointerEventData rightData;
        GetPointerData(kMouseRightId, out rightData, true);
        CopyFromTo(leftData, rightData);
        rightData.button = PointerEventData.InputButton.Right;

        PointerEventData middleData;
        GetPointerData(kMouseMiddleId, out middleData, true);
        CopyFromTo(leftData, middleData);
        middleData.button = PointerEventData.InputButton.Middle;

        m_MouseState.SetButtonState(PointerEventData.InputButton.Left, StateForMouseButton(0), leftData);
        m_MouseState.SetButtonState(PointerEventData.InputButton.Right, StateForMouseButton(1), rightData);
        m_MouseState.SetButtonState(PointerEventData.InputButton.Middle, StateForMouseButton(2), middleData);

        return m_MouseState;
    }
}
