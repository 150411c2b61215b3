using System;
using System.Data.Services.Client;
using System.Linq;

namespace GALDALOR.Interface.Valreren.Client.Valreren6Service
{
  /// <summary>
  /// Client of VALREREN's data service (OData, "http://{server}:{port}/ValrerenDataService"): its
  /// entity sets, read through System.Data.Services.Client.
  /// </summary>
  public class ValrerenDataContext : DataServiceContext
  {
    public ValrerenDataContext(Uri serviceRoot)
      : base(serviceRoot)
    {
    }

    public IQueryable<Alarm_E> Alarms { get { return CreateQuery<Alarm_E>("Alarms"); } }

    public IQueryable<Container_E> Containers { get { return CreateQuery<Container_E>("Containers"); } }

    public IQueryable<Event_E> Events { get { return CreateQuery<Event_E>("Events"); } }

    public IQueryable<RMMMaster_E> RMMMasters { get { return CreateQuery<RMMMaster_E>("RMMMasters"); } }

    public IQueryable<RS2LAN_E> RS2LANs { get { return CreateQuery<RS2LAN_E>("RS2LANs"); } }

    public IQueryable<SystemData_E> SystemData { get { return CreateQuery<SystemData_E>("SystemData"); } }
  }
}
