/// <summary>
/// How long a bullet lasts, from Constant.getBulletProperties: the reflecting hits of a
/// hit-based bullet and the seconds of a time-based one.
/// </summary>
[System.Serializable]
public class BulletDTO {
	public int MaxBulletHits;
	public float MaxTime;
}
