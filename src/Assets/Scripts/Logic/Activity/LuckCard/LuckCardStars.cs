/*
 * Moves an object from its start position each time it is enabled, with a random initial velocity,
 * adding gravity to its vertical speed and switching stars off after time seconds.
 */
using UnityEngine;

public class LuckCardStars : BaseMonoBehaviour
{
    public GameObject stars;
    public float boundaryDown;
    public float bound;
    public float gravity;
    public float direX;
    public float direY;
    public float time;

    Vector3 initPosition;
    Vector3 direction;
    float countTime;

    public void OnEnable() {
        initPosition = transform.localPosition;
        direction = new Vector3(Random.value * direX, Random.value * direY,0);
    }
    public void OnDisable()
    {
        countTime = 0;
        transform.localPosition = initPosition;
    }

    /// <summary>
    /// gravity is added once per frame, unscaled by deltaTime; at or below boundaryDown while
    /// moving down, vertical speed is multiplied by bound.
    /// </summary>
    public void Update() {
        if (countTime >= time) {
            stars.SetActive(false);
        }
        direction += new Vector3(0, gravity,0);
        if (transform.localPosition.y <= boundaryDown && direction.y < 0) {
            direction = new Vector3(direction.x, direction.y * bound, 0);
        }
        transform.localPosition += direction * Time.deltaTime;
        countTime += Time.deltaTime;
    }
}
