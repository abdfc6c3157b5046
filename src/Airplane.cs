/*
 * Moves a plane through three phases started by Init: it glides along x toward the first target
 * point, turns its yaw to 90 degrees, then flies to the second target point with the fire effect
 * on. On arrival it destroys its parent object. Update checks the phases in sequence, so one phase
 * can hand over to the next within the same frame. Only during the final climb does touching a car
 * with CarHP spawn a blast and kill that car.
 */
using System;
using UnityEngine;

public class Airplane : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the glide goal, and only its x is matched. Index 1 is the climb goal, reached in
    /// full 3D.
    /// </summary>
    [SerializeField] private GameObject[] _targetPoints = new GameObject[2];

    [SerializeField] private float speedDirve = 2f;
    [SerializeField] private float speedRotate = 2f;
    [SerializeField] private float speedRise = 2f;

    [SerializeField] private ParticleSystem _boom;
    [SerializeField] private GameObject _fireParticleSystem;
    /// <summary>
    /// Sets only the first phase flag. Update carries the plane through the rest.
    /// </summary>
    [ContextMenu("StartAirplane")]
    public void Init()
    {
        _isMoveAngar = true;
    }

    /// <summary>
    /// Phase flags. Each phase clears its own flag when it sets the next one.
    /// </summary>
    private bool _isMoveAngar;
    private bool _isRotate;
    private bool _isRise;

    /// <summary>
    /// SmoothDamp velocity state, shared by the x glide and the yaw turn.
    /// </summary>
    private float currentVel;
    private Vector3 velocity = Vector3.zero;

    private void Update()
    {
        if(_isMoveAngar)
        {
            var step = Mathf.SmoothDamp(transform.position.x, _targetPoints[0].transform.position.x, ref currentVel, speedDirve);
            transform.position = new Vector3(step, transform.position.y, transform.position.z);

            // Ends the glide within 1.5 units, because SmoothDamp only approaches its target and
            // never lands on it exactly.
            if (Math.Abs(gameObject.transform.position.x - _targetPoints[0].transform.position.x) < 1.5f)
            {
                _isMoveAngar = false;
                _isRotate = true;
            }
        }
        if(_isRotate)
        {
            var step = Mathf.SmoothDampAngle(transform.eulerAngles.y, 90f, ref currentVel, speedRotate);
            // Only the yaw turns; the plane keeps its own pitch and roll.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, step, transform.eulerAngles.z);
            if (Math.Abs(gameObject.transform.eulerAngles.y - 90f) < 1f)
            {

                _isRotate = false;
                _isRise = true;
            }
        }
        if (_isRise)
        {
            _fireParticleSystem.SetActive(true);
            transform.position = Vector3.SmoothDamp(transform.position, _targetPoints[1].transform.position, ref velocity, speedRise);

            // Arrival is judged on the z distance alone, within 2 units.
            if (Math.Abs(gameObject.transform.position.z - _targetPoints[1].transform.position.z) < 2f)
            {
                _isRise = false;
                // Destroying the parent removes the whole spawned prefab, this plane included.
                Destroy(gameObject.transform.parent.gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Cars touched during the glide or the turn are ignored.
        if (!_isRise)
            return;

        var player = other.gameObject.GetComponent<CarHP>();
        if (player == null)
            return;

        if (_boom != null)
        {
            var boom = Instantiate(_boom, other.gameObject.transform.position, Quaternion.identity);
            boom.Play();
            Destroy(boom.gameObject, 2f);
        }

        player.KillCar();
        Destroy(gameObject, 1f);
    }
}
