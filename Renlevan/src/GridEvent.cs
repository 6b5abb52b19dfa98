/*
 * Event arguments pairing a GridEventType with the MatoObject it concerns, stored as public
 * fields.
 */
using System;

namespace Renlevan
{
    public class GridEvent : EventArgs
	{
		public GridEventType EventType;
	    public MatoObject MatoObject;
	
		public GridEvent (GridEventType eventType, MatoObject matoObject)
		{
			EventType = eventType;
		    MatoObject = matoObject;
		}
	}
}
