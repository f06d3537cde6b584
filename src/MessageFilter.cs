using System;

/// <summary>
/// Flags: each member owns one bit, so filters combine with |; None is 0 and sets no bit.
/// </summary>
[Flags]
public enum MessageFilter {
	None = 0<<0,//Special filter for no filtering
	All = 1<<0, //Special filter for all debug types

	//Custom Filters

    Yasantha = 1 << 1,
    Danny = 1 << 2,
    Ben = 1 << 3,
    Matt = 1 << 4,
	Thom = 1 << 5,
	Cristina = 1 << 6,
    Ali = 1 << 7,
    Valery = 1 << 8,


    //Category filters
	Tools = 1 << 10,
	Input = 1 << 11,
	Scene = 1 << 12,
	Game  = 1 << 13,
	Gui   = 1 << 14,
	Player = 1 << 15,
	Analytics = 1 << 16,
	Network   = 1 << 17,
	System    = 1 << 18,
	Unfiltered= 1<< 19, // Special filter for logs with no specific categories
    AI = 1 << 20,
	MarketPlace = 1 << 21
}
