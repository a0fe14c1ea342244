/// <summary>
/// Interface for a stream of double samples: push one in, read a value out, or reset to a starting
/// value.
/// </summary>
public interface Filter
{
	void push(double datum);
	double get();
	void reset(double init);
}
