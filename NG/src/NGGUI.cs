/*
 * Converts a rectangle whose x and y are margins from a chosen anchor into coordinates from the
 * top-left of a container of the given size, and offers integer add and subtract helpers.
 */
using System;

namespace NG {
public class NGGUI{
	// Enum of layout types
	public enum LAYOUT :int
	{
		LayoutLT = 0,	// Left top
		LayoutRT,		// Right top
		LayoutLB,		// Left bottom
		LayoutRB,		// Right bottom
		LayoutCT,		// Center top
		LayoutCC,		// Center center
		LayoutCB,		// Center bottom
	}

	public static int Add (int a, int b) 
	{
		return a + b;
	}

	public static int Sub (int a, int b) 
	{
		return a - b;
	}
	
	// Return new layout
	public static NGRect Layout( NGGUI.LAYOUT layoutType, NGRect rect, NGSize size)
	{
		NGRect newRect = rect;
		if (layoutType == LAYOUT.LayoutLT) {} 
		else if (layoutType == LAYOUT.LayoutRT) 
		{
			// Right anchoring treats rect.x as the gap to the right edge: container width 100,
			// rect width 20 and x 5 give 100 - 20 - 5 = 75.
			newRect.x = size.width - rect.width - rect.x;
		} 
		else if (layoutType == LAYOUT.LayoutLB)  
		{
			newRect.y = size.height - rect.height - rect.y;
		} 
		else if (layoutType == LAYOUT.LayoutRB) 
		{
			newRect.x = size.width - rect.width - rect.x;
			newRect.y = size.height - rect.height - rect.y;
		} 
		else if (layoutType == LAYOUT.LayoutCT) 
		{
			// Center anchoring adds rect.x as an offset from the centered position: (100 - 20)/2 +
			// 5 = 45.
			newRect.x = (size.width - rect.width)/2 + rect.x; 
		} 
		else
		if (layoutType == LAYOUT.LayoutCC) 
		{
			newRect.x = (size.width - rect.width)/2 + rect.x; 
			newRect.y = (size.height - rect.height)/2 + rect.y;
		} 
		else
		if (layoutType == LAYOUT.LayoutCB) 
		{
			newRect.x = (size.width - rect.width)/2 + rect.x; 
			newRect.y = size.height - rect.height - rect.y; 
		}

		return newRect;
	}

}
}
