/// <summary>
/// Four parameterless notifications: ninja hit, spawned, impaled and destroyed.
/// </summary>
public interface INinjaListener
{
	void NinjaHit();

	void NinjaSpawned();

	void NinjaImpaled();

	void NinjaDestroyed();
}
