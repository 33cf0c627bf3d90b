/*
 * Creates, for each user, a GameObject ball with a child camera, spaced along the x axis by index
 * so each camera sits in its own region.
 */
using System;
using UnityEngine;

public class SocketFightVisualElement
{
    public int UserID;
    public GameObject VisualBall;
    public Camera OwnCamera;
    public int Index;
    float Distance;
    public SocketFightVisualElement() { }
    public SocketFightVisualElement(int id, int index,float distance) {
        this.UserID = id;
        this.Index = index;
        this.Distance = distance;
        this.Init();
    }

    void Init () {
        GameObject obj = new GameObject("Camera_" + this.UserID);
        this.OwnCamera = obj.AddComponent<Camera>();
        this.VisualBall = new GameObject("VisualBall_" + this.UserID);
        // Index 0 places the ball at x=1000 and index 2 at x=3000; the camera then sits Distance
        // along the ball's local z.
        this.VisualBall.transform.position = new Vector3((1000 * (this.Index + 1)), 0, 0);
        this.OwnCamera.transform.SetParent(this.VisualBall.transform, false);
        this.OwnCamera.transform.localPosition = new Vector3(0, 0, this.Distance);
    }
}
