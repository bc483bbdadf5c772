/*
 * A UI Graphic whose vertex fill adds nothing, so it renders nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmptyGraphic :  Graphic
{
    protected override void OnFillVBO(System.Collections.Generic.List<UIVertex> vbo)
    {
       
    }	
}
