namespace ibex4.constants {
	/// <summary>
	/// NONE is zero, so an unset colour space is NONE. The numeric values are fixed explicitly, so
	/// callers that store or compare the integers depend on them staying unchanged.
	/// </summary>
	enum eColorSpace { NONE = 0, YCBCR_OR_YIQ = 1, DEVICEGRAY = 2, DEVICERGB = 3, DEVICECMYK = 4, }
    /*
        DeviceGray, a colour space shall be defined by one of the following names: G, DeviceGray, CalGray, CalRGB, Lab, ICCBased, Indexed, Separation, DeviceN.
        
        The DeviceRGB colour space shall be defined by one of the following names: RGB, DeviceRGB, CalRGB, Lab, ICCBased, Indexed, Separation, DeviceN.
        
        DeviceCMYK colour space shall be defined by one of the following names: CMYK, DeviceCMYK, ICCBased, Separation, Indexed, DeviceN.
        
        Following operators use a single value to set gray:G,g.
        Following operators use 3 values to set red, blue, and green: RG,rg,K,k. 
        Following operators use 4 values to set cyan, magenta, yellow and black: CMYK,DeviceCMYK,ICCBased,Separation,Indexed,DeviceN.

    */
}
