/// <summary>
/// Holds one level attempt's stars, score, seconds and jump count. GetResultAsString joins them in
/// that order with pipes, e.g. 3|1200|45.5|17, and formats the floats using the current culture.
/// </summary>
public class LevelResults
{	
	private int _stars;
	
	private float _score;
	
	private float _seconds;
	
	private int _jumps;
	
	public LevelResults ()
	{
	}
	
	public int Stars {
		get {
			return _stars;
		}
		set {
			_stars = value;
		}
	}
	
	public float Score {
		get {
			return _score;
		}
		set {
			_score = value;
		}
	}
	
	public float Seconds {
		get {
			return _seconds;
		}
		set {
			_seconds = value;
		}
	}
	
	public int Jumps {
		get {
			return _jumps;
		}
		set {
			_jumps = value;
		}
	}
	
	public string GetResultAsString()
	{
		return string.Empty+Stars+"|"+Score+"|"+Seconds+"|"+Jumps; 
	}
	
}
