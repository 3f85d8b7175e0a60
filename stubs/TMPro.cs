// Stand-in for TextMesh Pro: SponsorTextManager names the namespace and calls nothing in it.
namespace TMPro { }
