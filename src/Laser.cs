/*
 * Draws a bouncing laser with a LineRenderer. In every physics step DrawLaser rebuilds the vertex
 * list from the bee outward, tracing rays from this object along its up axis, while Update scrolls
 * the material so the beam appears to move.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    LineRenderer laserRenderer;
    public float laserDist;
    Material _material;
    public float speed;
    public LayerMask layerMask;
    public GameObject bee;
    int laserLimit = 3;
    // Use this for initialization
    void Start()
    {
        laserRenderer = GetComponent<LineRenderer>();
        // Update writes its texture offset through this cached material each frame.
        _material = GetComponent<LineRenderer>().material;

        laserRenderer.GetComponent<LineRenderer>().enabled = true;
        laserRenderer.sortingLayerName = "ForeGround";

    }
    void Update()
    {

        // The offset is speed times elapsed time, not an accumulated step, so with speed 2 it is 6
        // at 3 seconds whatever the frame rate.
        _material.mainTextureOffset = new Vector2(speed * Time.time, 0);
    }
    void FixedUpdate()
    {
        DrawLaser();
    }
    void DrawLaser()
    {
        // Counting starts at 1, so with laserLimit 3 at most three hits are traced before the loop
        // stops.
        int laserCurrentCount = 1;
        int positionCount = 1;

        bool isLaserContinue = true;
        Vector2 laserDirection = transform.up;
        Vector2 laserPosition = transform.position;
        laserRenderer.SetVertexCount(1);
        // Vertex 0 is the bee's position, while the rays below start from this object's own
        // position, so the first segment joins the two.
        laserRenderer.SetPosition(0, new Vector3(bee.transform.position.x, bee.transform.position.y, 0f));
      
        while (isLaserContinue)
        {
            var raycastHit = Physics2D.Raycast(laserPosition, laserDirection, laserDist);
            if (raycastHit != null)
            {
                if (raycastHit)
                {
                    laserCurrentCount++;
                    // Each hit adds three vertices: a point 0.01 back toward the ray's start, then
                    // the hit point twice. Three hits give 1 + 9 = 10 vertices; a hit followed by
                    // a miss gives 1 + 3 + 1 = 5.
                    positionCount = positionCount + 3;

                    laserRenderer.SetVertexCount(positionCount);
                    laserRenderer.SetPosition(positionCount - 3, Vector3.MoveTowards(raycastHit.point,laserPosition,0.01f));
                    laserRenderer.SetPosition(positionCount - 2, raycastHit.point);
                    laserRenderer.SetPosition(positionCount - 1, raycastHit.point);

                    laserPosition = raycastHit.point;
                    // A non-Wall hit keeps its direction.
                    if (raycastHit.collider.tag.Equals("Wall"))
                    {

                        laserDirection = Vector3.Reflect(laserDirection, raycastHit.normal);
                    }
                    // The next ray starts 0.01 along, off the surface just hit.
                    laserPosition += laserDirection * 0.01f;
                }
                else
                {
                    laserCurrentCount++;
                    positionCount++;
                    laserRenderer.SetVertexCount(positionCount);
                    // On a miss the beam ends laserDist along the current direction and the loop
                    // stops.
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
}
