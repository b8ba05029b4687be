using UnityEngine;

public class BlockPickupCountManager : MonoBehaviour {


    public bool isEnter;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public bool getBlockEnterState()
    {
        return isEnter;
    }

    void OnTriggerEnter(Collider other)
    {
        if(!isEnter&&other.gameObject.tag == "Player")
        {
            PlayerScript.bridgeBlockCount = PlayerScript.bridgeBlockCount + 1;
            isEnter = true;

        }
    }
}
