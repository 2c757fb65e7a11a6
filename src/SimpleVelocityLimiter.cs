/*
 * Raises a rigidbody's drag as its speed grows and caps its speed outright, comparing squared
 * speeds so that no square root is needed. Awake saves the body's own drag and passes the
 * inspector values to Initialize, which can be called again later to retune.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class SimpleVelocityLimiter : MonoBehaviour {
  // Values given by inspector
  public float dragStartVelocity = 0;
  public float dragMaxVelocity   = 0;
  public float maxVelocity       = 0;
  public float maxDrag           = 1;
 
  /*
   * Given body drag that the rigidBody natoraly has inside regular situations
   */
  private float originalDrag;
  private float sqrDragStartVelocity;
  private float sqrDragVelocityRange;
  private float sqrMaxVelocity;
 private Rigidbody rb;
 
  /*
   * Version with squared values (optimized)
   */
    void Awake()	{
	originalDrag = rigidbody.drag;
	rb = rigidbody;
	Initialize (dragStartVelocity, dragMaxVelocity, maxVelocity, maxDrag);
    }

public void Initialize(float dragStartVelocity, float dragMaxVelocity, float maxVelocity, float maxDrag) {
    this.dragStartVelocity   = dragStartVelocity;
    this.dragMaxVelocity     = dragMaxVelocity;
    this.maxVelocity         = maxVelocity;
    this.maxDrag             = maxDrag;
    this.sqrDragStartVelocity = dragStartVelocity*dragStartVelocity;
    // With dragStartVelocity 10 and dragMaxVelocity 20, this is 400 minus 100, so 300.
    this.sqrDragVelocityRange = dragMaxVelocity*dragMaxVelocity - sqrDragStartVelocity;
    this.sqrMaxVelocity       = maxVelocity*maxVelocity;
  }
 
 /*
   * Lerps between values given;
   */
  void FixedUpdate() {
	Vector3 vel = rb.velocity;
    float velSqr = vel.sqrMagnitude;
    if (velSqr > sqrDragStartVelocity) {
      // At speed 15, velSqr is 225, which gives (225-100)/300, about 0.42 of the way to maxDrag;
      // above dragMaxVelocity the clamp holds drag at maxDrag.
      rigidbody.drag = Mathf.Lerp(originalDrag, maxDrag, Mathf.Clamp01((velSqr - sqrDragStartVelocity)/ sqrDragVelocityRange));
      if (velSqr > sqrMaxVelocity) {
        // Keeps the direction and sets the speed to exactly maxVelocity.
        rb.velocity = vel.normalized * maxVelocity;
      }
    } else {
      rb.drag = originalDrag; // Reset to original drag
    }
  }
 }
