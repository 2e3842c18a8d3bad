using UnityEngine;
using System;
public class VW : MonoBehaviour 
{
    Vector3 temp;
    Rigidbody rb;
    Vector3 fwd;
    Vector3 bck;
    RaycastHit hit;
    public float forwardForce;
    

    void Start()
    {
        rb = GetComponent<Rigidbody>();//Wstawienie do rb
        // Directions are taken once here, so the rays keep the starting facing even if the vehicle
        // later turns.
        fwd = transform.TransformDirection(new Vector3(0f, 0f,1f));//ustawienie rutyn do naprzód
        bck = transform.TransformDirection(new Vector3(0f, 0f,-1f));// te do tyłu
        // Integer overload: the max is exclusive, giving 30 to 59.
        forwardForce = UnityEngine.Random.Range(30, 60);//Ustawienie randomowej siły rozpędu do przodu
    }
    void FixedUpdate()
    {
        if (Physics.Raycast(transform.position, fwd, out hit,10))//Jak raycast(promyk) zobaczy obiekt z przodu, to on rysuje(z tego co mi wiadomo) ray, jaże podaje obiekt do" hit".
        {   
            Debug.DrawRay(transform.position, fwd * 10, Color.green);//rysowanie raycasta
            if (hit.transform.name != "Beczki(Clone)")//Tu jest instrukacja 'Jeżeli' (say, if)
            {
                forwardForce = UnityEngine.Random.Range(-6f, -12f);//Wartość przyspieszenia jest (randomowo) ustawiana na ujemną
            }
        }
        else if (UnityEngine.Random.Range(1, 10)>8)
            {
                forwardForce = UnityEngine.Random.Range(1f, 3f);
            }
        
        if (Physics.Raycast(transform.position, bck, out hit,10))// Ogólnie reszer fragmentu wiadomo co znaczy, jednak See above.
        {
            Debug.DrawRay(transform.position, bck * 10, Color.red);//Debug tego co robi dany raycast
        }
        // Push is along world z, not along fwd.
        rb.AddForce(0, 0, forwardForce);//Dodanie siły do ciała
        // The forward speed is held between 18 and 70 after the force is applied.
        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, Mathf.Clamp(rb.velocity.z, 18f, 70f));
        // Exact comparison works because the clamp above writes 70 itself whenever z reached or
        // passed it.
        if (rb.velocity.z==70)
        {
            rb.AddForce(0,0,UnityEngine.Random.Range(-1,-5));
        }

    }
}
