/*
 * A pickup that drifts right while bobbing in a sine wave along its up axis; when it touches an
 * object tagged Player, it destroys itself and calls immortal on both heroes.
 */
using UnityEngine;

public class EnergyScript : MonoBehaviour {

	[SerializeField] 
	LayerMask whatIsHero;
	
	Vector3 axis;
    Vector3 pos;
    
    public Transform player;
    public float MoveSpeed = 5f;// tốc độ di chuyển
    
    public float frequency = 20.0f;  // speed
    public float magnitude = 1.5f;   // size
    
    public bool canFly = true;
    
    void OnEnable()
    {
    	if(canFly)
    	{
	        axis = transform.up;  // may change to transform.right for horizontal sine wave
	        axis.z = 0;
	        
	        pos = transform.position;
        }
    }
    
    void OnTriggerEnter2D(Collider2D collision) {
	
        if (collision.gameObject.tag != "Player")
            return;
            
        Destroy(gameObject);
         
         ScoreScript.getInstance().hero1.GetComponent<HeroScript>().immortal();
         ScoreScript.getInstance().hero2.GetComponent<HeroScript>().immortal();
    }
 
	void FixedUpdate ()  {
	
		if(!canFly)     return;
		
		pos += transform.forward * Time.deltaTime * MoveSpeed;
		pos.x += 0.5f * Time.deltaTime * MoveSpeed;
		
		pos.z = 0;
		
        // pos is the wave's centre line, and the sine offset is added only when the position is
        // written, so the offset never accumulates.
        transform.position = pos + axis * Mathf.Sin(Time.time * frequency) * magnitude;
	}
}
