using UnityEngine;

/// <summary>
/// Receives the start, stop and toggle messages named in eEventMessage.
/// </summary>
public interface IReceiveSwitchMessage
{
	/// <summary>
	/// Called by EventSwitch when a message is sent
	/// </summary>
	/// <returns><c>true</c>, if event message was executed, <c>false</c> otherwise.</returns>
	/// <param name="message">Message to be handled</param>
	bool OnReceiveEventMessage(eEventMessage message);

	/// <summary>
	/// Asks if this can receive a message
	/// </summary>
	/// <returns><c>true</c>, if receive event message was Called, <c>false</c> otherwise.</returns>
	/// <param name="message">Message.</param>
	bool CanReceiveEventMessage(eEventMessage message);
}

/// <summary>
/// Event message.
/// </summary>
public enum eEventMessage
{
	/// <summary>
	/// Start, stop and toggle are the only messages a receiver handles.
	/// </summary>
	eStart,
	eStop,
	eToggle,
}
