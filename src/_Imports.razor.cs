/*
 * A class whose only method, Execute, has an empty body.
 */
using Microsoft.AspNetCore.Components;

namespace Solrotix.Modals.Utility;

public class _Imports
{
    protected void Execute()
    {
    }
}
