/*
 * Four operation kinds named after HTTP verbs: post, get, delete and put.
 */
namespace ByMeLib.DataModel
{
	public enum OperationType
	{
		Post,
		Get,
		Delete,
		Put
	}
}
