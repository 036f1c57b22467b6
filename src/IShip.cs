/// <summary>
/// What ShipManager calls on every ship it places.
/// </summary>
public interface IShip {

	void SetStats ();
	void SetPosition (float x, float y);
	void StartPositioning ();
}
