/*
 * Sets this object's material render queue to order, or, when a target is given, to the target's
 * child renderer queue plus order.
 */
using UnityEngine;

public class RenderQueueController : MonoBehaviour {
	
	public GameObject target;
	public int oldRenderQueue;
	
	public int order;
	
	public void ChangeTarget(GameObject obj)
	{
		target=obj;
		// For example, a target queue of 3000 and an order of 1 give 3001.
		renderer.material.renderQueue=target.GetComponentInChildren<Renderer>().material.renderQueue+order;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(target == null)
		{
		if(renderer)
			{
			oldRenderQueue=renderer.material.renderQueue;
			renderer.material.renderQueue=order;
			}
		else
			{
				Renderer[] renderers = GetComponentsInChildren<Renderer>();
				foreach(Renderer r in renderers)
				{
				 r.material.renderQueue=order;		
				}
			}
		}
		else{
			ChangeTarget(target);
		}
		
	}
	

}
