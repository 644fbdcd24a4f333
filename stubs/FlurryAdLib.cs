// Stand-in for the Flurry ad plug-in (ad service, not rebuilt): the namespace only, so that its using compiles.
namespace FlurryAdLib
{
}
