/*
 * Flies a bird in arcs between objects tagged 'spot'. selectTarget picks a spot other than the
 * last, aims at a random point near it and resets the flight. Update moves along the straight line
 * with a sine-shaped rise, lands within 0.05 units and picks the next target at once. Each landed
 * frame then has a 0.2 × deltaTime chance of taking off, about one take-off per five seconds.
 */
using System;
using UnityEngine;

public class BirdMotion : MonoBehaviour
{
    // Variables
    public float birdSpeed = 3f;
    private UnityScript.Lang.Array targets = new UnityScript.Lang.Array();
    private Transform target;
    public float dist;
    public bool flying = true;
    public int randomSpot;
    public float startY;
    public float endY;
    public Vector3 startSpot = new Vector3(0, 0, 0);
    public Vector3 endSpot = new Vector3(0, 0, 0);
    public float stretch;
    public float topY;
    public float waydone;
    public float fraction;
    public float flightTop;

    // Use this for initialization
    public void Start()
    {
        GameObject[] targ = GameObject.FindGameObjectsWithTag("spot");
        foreach(GameObject spot in targ)
            targets.Push(spot.transform);
        selectTarget();
    }

    // Update is called once per frame
    public void Update()
    {
        if(flying)
        {
            dist = Vector3.Distance(endSpot, transform.position);

            // The flight lasts 0.3 s per unit of distance: a 10-unit flight takes 3 s.
            float speed = Time.deltaTime / (stretch * 0.3f);
            fraction = Mathf.Clamp01(fraction + speed);
            transform.position = Vector3.Lerp(startSpot, endSpot, fraction);

            // The sine is 0 at both ends and 1 halfway, so the bird is highest, flightTop above
            // the line, midway.
            waydone = Mathf.Sin(fraction * Mathf.PI);
            Vector3 position = transform.position;
            position.y = Mathf.Lerp(startY, endY, fraction) + waydone * flightTop;
            transform.position = position;

            transform.LookAt(endSpot);

            // dist was measured before this frame's move, so landing is noticed one frame late.
            if(dist < 0.05f)
            {
                // Snapping first makes the landing point the start of the next flight in
                // selectTarget.
                transform.position = endSpot;
                selectTarget();
                flying = false;
            }
        }
        else if(UnityEngine.Random.value < 0.2f * Time.deltaTime)
            flying = true;
    }

    public virtual void selectTarget()
    {
        int lastspot = randomSpot;
        // The int overload excludes the max; a repeat moves on to the next index, wrapping to 0,
        // so with one spot it stays 0.
        randomSpot = UnityEngine.Random.Range(0,targets.length);
        if(lastspot == randomSpot)
            if(randomSpot >= targets.length - 1)
                randomSpot = 0;
            else randomSpot++;

        target = (Transform) targets[randomSpot];

        // Lands up to the spot's scale away from it on x and z; the shared spot object stays put.
        Vector3 targetPosition = target.position;
        targetPosition.x += UnityEngine.Random.Range(-target.localScale.x, target.localScale.x);
        targetPosition.z += UnityEngine.Random.Range(-target.localScale.z, target.localScale.z);
        endSpot = targetPosition;

        startY = transform.position.y;
        endY = target.position.y;
        topY = startY + 2;

        startSpot = transform.position;
        stretch = Vector3.Distance(endSpot, startSpot);
        fraction = 0;
        // The peak height above the line, from 0.5 to 2 units.
        flightTop = UnityEngine.Random.Range(0.5f, 2);
    }
}
