/// <summary>
/// One callback, Touched, which receives a TouchController.TouchObject.
/// </summary>
public interface ITouchListener
{
	void Touched(TouchController.TouchObject touch);
}
