/*
 * Each Onmouse call flips isOpen, and when it turns true, sets Animator bools on ani and on this
 * object's butani; sound plays only when the saved setting is 1.
 */
using UnityEngine;

public class ObjectHighlighter : MonoBehaviour
{
	private bool isOpen;
	private string obj_name;
    public Animator ani;
    public Animator butani;
	public static int sounds;
	

    
    void Awake(){
        butani = GetComponent<Animator>();
		// Defaults to 1 when no soundson key is saved, and is static, so all instances share the
		// last value read.
		sounds = PlayerPrefs.GetInt("soundson", 1);
	}
	
	void Onmouse()
	{      
        isOpen = !isOpen;    
        if (isOpen)
        {
            OpenDoor();
        }
    } 

      void OpenDoor()
    {
		if(sounds == 1){
		audio.Play();
		}
        ani.SetBool("Open", true);
        butani.SetBool("buttonpressed", true);
        Debug.Log("OPEN SESAME");


    }
    void CloseDoor()
    {
		isOpen = false;
        Debug.Log("CLOSE SESAME");
        ani.SetBool("Open", false);
        butani.SetBool("buttonpressed", false);
        

    }
}
