namespace Valreren.Domain.TechnicalServices.DataInterchange
{
	internal enum PackageDirection
	{ Rx, Tx }
}
