// How SpawnSystem places spawn points: one at a time, or as an evenly spaced line.
public enum TypeSpawn {
	Point,
	Line
}
