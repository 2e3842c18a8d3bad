using UnityEngine;

// obsluga kolizji samochodu: power-upy, przeszkody i dzwieki
public class CarCollisions : MonoBehaviour
{

  // we use this for equipping the car with "power-up"
  public AudioClip powerUpAudio;

  // car crash
  public AudioClip crashAudio;

  // barrel crack
  public AudioClip barrelAudio;

  public AudioSource myAudio;

  void OnTriggerEnter(Collider target)
  {
    // check for an object with "PowerUp" tag
    if (target.tag == "PowerUp")
    {
      // disable that object
      target.gameObject.SetActive(false);

      // Requires a DriveController in the scene, because the static instance is used without a
      // null check.
      DriveController.instance.AddPowerUp();
      myAudio.PlayOneShot(powerUpAudio);
    }
  }

  void OnCollisionEnter(Collision other)
  {
    // check for an object with "Przeszkadzajka" tag
    if (other.transform.tag == "Przeszkadzajka")
    {
      // check collision force
      if (other.impulse.y != 0 || other.impulse.z != 0 || other.impulse.x != 0)
      {
        // play crash audio
        myAudio.PlayOneShot(crashAudio);

        // Dead ignores repeat calls while already dead, so several hits do not stack.
        DriveController.instance.Dead();
      }
    }
    if (other.transform.tag == "Beczka")
    {
      myAudio.PlayOneShot(barrelAudio);
    }
  }
}
