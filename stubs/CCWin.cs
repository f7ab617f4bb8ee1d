// Stand-in for CCWin, a Windows Forms skin library that no registry serves. KeywordModels/Common.cs
// imports the namespace and calls nothing of it, so an empty namespace is all it needs.
namespace CCWin
{
}
