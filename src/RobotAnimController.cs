/*
 * Maps UI button strings to 0.5 s animator cross-fades: "punch", "kick" to the state "kicking
 * door", and "jumpattack"; other strings do nothing. Only jumpattack turns root motion on, and
 * nothing here turns it off.
 */
using UnityEngine;

public class RobotAnimController : MonoBehaviour
{
	public Animator anim;


	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    public void buttonClicked(string str)
    {
        if (str =="punch")
        {
            anim.CrossFade("punch",0.5f);
            print("punch");
        }
        if (str == "kick")
        {
            anim.CrossFade("kicking door", 0.5f);
            print("kicking door");
        }
        if (str == "jumpattack")
        {
            anim.CrossFade("jumpattack", 0.5f);
            print("jumpattack");
            anim.applyRootMotion = true;
        }
    }
}
