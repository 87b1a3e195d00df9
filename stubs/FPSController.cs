// Stand-in for the first-person controller of the kit the gun sits on. It does not move or aim:
// it keeps what the gun tells it (shown or hidden, kick, forced rotation, sensitivity), and the
// host sets the speed and turn it reports.
using UnityEngine;

public class FPSController : MonoBehaviour {
    public class Motor {
        public CharacterController controller;
    }

    public Motor motor = new Motor();
    public Vector3 rotationDif;
    public Vector3 direction;
    public float sensitivityXMult = 1;
    public float sensitivityYMult = 1;
    public bool Noise;
    public bool gunShown = true;
    public float stun;
    public Vector3 forcedRotation;

    public void HideGun(bool show) {
        gunShown = show;
    }

    public void CameraForceRotation(Vector3 rotation) {
        forcedRotation = rotation;
    }

    public void Stun(float power) {
        stun = power;
    }
}
