using System;

namespace Valreren.Framework.Utilities
{
    public delegate void DummyEventHandler(object sender, EventArgs args);
}
