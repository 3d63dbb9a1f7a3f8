/// <summary>
/// Delegate types for a status result with a message, a picked date, a picked time and an
/// object-returning value provider.
/// </summary>
internal delegate void StatusChangedHandler(bool success, string message);

internal delegate void DatePickedHandler(int year, int month, int day);

internal delegate void TimePickedHandler(int hourOfDay, int minute);

internal delegate object ValueProvider();
