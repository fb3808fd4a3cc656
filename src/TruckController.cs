using UnityEngine;

/// <summary>
/// The machine's drive. The collision scripts read only its front-left wheel: they work while it turns.
/// </summary>
public class TruckController : MonoBehaviour {

	public WheelCollider wheelFL;
}
