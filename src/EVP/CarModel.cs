/*
 * Declares the three car models, implicitly numbered 0 to 2, under EVP.
 */
namespace EVP
{
    public enum CarModel
    {
	    Speeder,
		WhiteBatmobile,
		BatmobileTumbler
    }
}
