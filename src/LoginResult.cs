/// <summary>
/// Login outcome codes with explicit values: zero is success and each nonzero value is an error
/// kind.
/// </summary>
public enum LoginResult
{
	SUCCESS = 0,
	ERROR_SEARCH = 1,
	ERROR_UNKNOWN = 2,
	ERROR_NO_ACCESS = 3
}
