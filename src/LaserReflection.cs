using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the bounce-off-walls aiming guide from sprite segments under linePivot.
/// </summary>
public class LaserReflection : MonoBehaviour
{
    public GameObject stone;
    public GameObject fixedobj;
    LineRenderer laserRenderer;
    public float laserDist;
    public Transform gun;
    public GameObject prefab;
    public Transform linePivot;
    Material _material;
    public float speed;
    int laserLimit = 3;
    List<GameObject> lineSegments = new List<GameObject>();
    // Use this for initialization
    void Start()
    {
        laserRenderer = GetComponent<LineRenderer>();
        _material = prefab.GetComponent<SpriteRenderer>().material;
    }
    void Update()
    {
        if (stone != null)
        {
            var vectorToTarget = fixedobj.transform.position - stone.transform.position;
            var rot = Quaternion.LookRotation(Vector3.forward, vectorToTarget);
            transform.rotation = rot;
            _material.mainTextureOffset = new Vector2(0, speed * Time.time);

        }

    }
    void FixedUpdate()
    {
        // The guide is drawn only until a power bee has reached a side, which sets one_comp.
        if (!StoreAndRetrieve.one_comp)
        {
            if (LetterShoot.clickedOn)
            {
                calculateLineBasedPhysics();
            }
            if (LetterShoot.stop_laser)
            {
                laserRenderer.enabled = false;
            }
        }
    }
    void DrawLaser()
    {
        int laserCurrentCount = 1;
        int positionCount = 1;

        bool isLaserContinue = true;
        Vector2 laserDirection = transform.up;
        Vector2 laserPosition = transform.position;
        laserRenderer.SetVertexCount(1);
        Debug.Log("PosIN:" + stone.transform.position);
        laserRenderer.SetPosition(0, stone.transform.position);
        while (isLaserContinue)
        {
            var raycastHit = Physics2D.Raycast(laserPosition, laserDirection, laserDist);
            if (raycastHit != null)
            {
                if (raycastHit)
                {
                    laserCurrentCount++;
                    positionCount = positionCount + 3;

                    laserRenderer.SetVertexCount(positionCount);
                    laserRenderer.SetPosition(positionCount - 3, Vector3.MoveTowards(raycastHit.point, laserPosition, 0.01f));
                    laserRenderer.SetPosition(positionCount - 2, raycastHit.point);
                    laserRenderer.SetPosition(positionCount - 1, raycastHit.point);

                    laserPosition = raycastHit.point;

                    laserDirection = Vector3.Reflect(laserDirection, raycastHit.normal);
                    laserPosition += laserDirection * 0.01f;
                }
                else
                {
                    Debug.Log("Nothited");
                    laserCurrentCount++;
                    positionCount++;
                    laserRenderer.SetVertexCount(positionCount);
                    laserRenderer.SetPosition(positionCount - 1, laserPosition + (laserDirection.normalized * laserDist));
                    isLaserContinue = false;
                }
            }
            if (laserCurrentCount > laserLimit)
            {
                isLaserContinue = false;
            }
        }

    }
    private void calculateLineBasedPhysics()
    {
        Ray2D ray = new Ray2D(gun.transform.position, gun.transform.up);
        // create a level temporary list
        // to keep track of the raycast results, first add gun position.
        List<Vector2> listHitWalls = new List<Vector2>();
        List<Vector3> listHitWallsLocal = new List<Vector3>();
        listHitWalls.Add(ray.origin);
        // loop through recursive raycast results.
        listHitWalls.AddRange(raycastRecursive(ray));
        // loop through every hit location
        listHitWalls.ForEach(v =>
        {
            // save pivot as local coordinates
            // this way it would be easier to draw lines
            // to their respective areas.
            listHitWallsLocal.Add(linePivot.InverseTransformPoint(v));
            Debug.Log("Aim:" + listHitWallsLocal.Count + "-->" + listHitWalls.Count);
        });
        prepareLines(listHitWallsLocal.Count);
        // now that the prepartation is completed, lets draw them
        for (int i = 0; i < listHitWallsLocal.Count - 1; i++)
        {
            Debug.Log("AimForLoop:");

            drawTextureBasedLine(lineSegments[i], listHitWallsLocal[i], listHitWallsLocal[i + 1]);
        }
    }
    /// <summary>
    /// Wall and Ball layers are cast separately up to 1080 units; a Ball hit, or a zero direction,
    /// ends the path there.
    /// </summary>
    private List<Vector2> raycastRecursive(Ray2D ray, int hitCount = 0)
    {
        List<Vector2> hits = new List<Vector2>();
        // first raycast
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 1080, 1 << LayerMask.NameToLayer(Common.LAYER_WALL));
        RaycastHit2D raycastHitBall = Physics2D.Raycast(ray.origin, ray.direction, 1080, 1 << LayerMask.NameToLayer(Common.LAYER_BALL));
        if (raycastHitBall.collider != null || ray.direction.Equals(Vector2.zero))
        {
            // draw a red line so we can see the laser
            Debug.DrawLine(ray.origin, raycastHitBall.point, Color.red);
            // add the hit position as a vector2 (wall screen position)
            hits.Add(raycastHitBall.point);
            return hits;
        }

        if (hit.collider != null && hitCount < laserLimit)
        {
            // draw a red line so we can see the laser
            Debug.DrawLine(ray.origin, hit.point, Color.red);

            // the cast has hit
            // we need to cast a line again
            // this time toward the opposit direction.
            Vector2 opposit = findOppositePoint(ray.origin, hit.point);
            // direction of the second raycast
            Vector2 direction = opposit - hit.point;
            // first add the old position
            hits.Add(hit.point);
            // The next ray starts one unit along the new direction so it does not hit the same
            // wall again.
            Debug.DrawRay(hit.point + direction.normalized, direction * 800, Color.blue);
            // call another raycast, with a slightly modified origin.
            hits.AddRange(raycastRecursive(new Ray2D(hit.point + direction.normalized, direction), hitCount + 1));
        }
        // in case we don't hit something, we just return with a empty array
        return hits;
    }
    /// <summary>
    /// Mirrors p across the horizontal line through pline: x stays and y is reflected. Example:
    /// p (2,0), pline (5,4) gives line (2,4) and result (2,8), so only the vertical part reverses.
    /// </summary>
    private Vector2 findOppositePoint(Vector2 p, Vector2 pline)
    {
        // gets the opposit point of a given vector
        // first clear other axiis
        Vector2 line = new Vector2(p.x, pline.y);
        // now get the opposit
        return line * 2 - p;
    }
    /// <summary>
    /// The pool only grows; every segment is hidden here and drawing re-enables the ones in use.
    /// </summary>
    private void prepareLines(int count)
    {

        // first calculate the required new lines
        int spriteDifference = count - lineSegments.Count;
        // loop through and add enough lines to our laser game object
        for (int i = 0; i < spriteDifference; i++)
        {
            var lineSegment = Instantiate(prefab);
            lineSegment.transform.parent = linePivot;
            lineSegment.transform.localScale = Vector3.one;
            lineSegments.Add(lineSegment);
        }
        lineSegments.ForEach((obj) => obj.SetActive(false));
    }

    private void drawTextureBasedLine(GameObject texture, Vector3 start, Vector3 end)
    {
        // set the middle point
        texture.transform.localPosition = (start + end) / 2;
        // set the beginning and the ending point
        texture.transform.up = start - end;
        // The segment is 33 units wide and as long as the distance between its two points.
        texture.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(33, (end - start).magnitude);
        //display object.
        texture.SetActive(true);
    }
}
