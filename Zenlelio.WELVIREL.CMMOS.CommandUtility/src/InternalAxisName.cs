/*
 * Axis names with fixed values 0 to 7; XYZ sits between Z and A.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum InternalAxisName
    {
        X =0,
        Y =1,
        Z =2,
        XYZ =3,
        A =4,
        B =5,
        C =6,
        R =7,		    
    }
}
