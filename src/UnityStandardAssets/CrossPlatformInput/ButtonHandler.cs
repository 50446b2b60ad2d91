/*
 * Bridges touch buttons to CrossPlatformInputManager, with each Set method forwarding a down, up
 * or axis state under Name. A press also moves both ring particle objects to the
 * ringParticle-tagged object and sets robotLandSound. After timer seconds the particles are shown
 * for one second, then both are hidden and the flag is cleared.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class ButtonHandler : MonoBehaviour
    {
		public float timer;
		public string Name;
		public GameObject ringParticles;
		public GameObject ringParticles1;
		public GameObject ringParticlePos;
        void OnEnable()
        {

        }


        public void SetDownState()
        {
			print ("SetDownState");
            CrossPlatformInputManager.SetButtonDown(Name);
			// The tagged object is looked up on each press, so the particles follow its current
			// pose; with no tagged object the next line throws.
			ringParticlePos = GameObject.FindWithTag ("ringParticle");
			ringParticles.transform.position = ringParticlePos.transform.position;
			ringParticles.transform.rotation = ringParticlePos.transform.rotation;
			ringParticles1.transform.position = ringParticlePos.transform.position;
			ringParticles1.transform.rotation = ringParticlePos.transform.rotation;
            AppController.robotLandSound=true;
			Invoke ("RingParticle", timer);

        }


        public void SetUpState()
        {
            CrossPlatformInputManager.SetButtonUp(Name);

        }


        public void SetAxisPositiveState()
        {
            CrossPlatformInputManager.SetAxisPositive(Name);
        }


        public void SetAxisNeutralState()
        {
            CrossPlatformInputManager.SetAxisZero(Name);
        }


        public void SetAxisNegativeState()
        {
            CrossPlatformInputManager.SetAxisNegative(Name);
        }


        public void Update()
        {
        }


        void RingParticle () {
			ringParticles.SetActive (true);
			ringParticles1.SetActive (true);
			Invoke ("RingParticleOff", 1.0f);
        }

		void RingParticleOff () {
            AppController.robotLandSound=false;
			ringParticles.SetActive (false);
			ringParticles1.SetActive (false);
		}
    }
}
