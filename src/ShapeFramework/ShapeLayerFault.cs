/*
 * Builds fault-line shapes for a layer backed by DataLayerFault: CreateShapes turns each fault
 * record into a Fault named after the record, with the record's points appended in order, and the
 * constructor then turns off dragging.
 */
using System.Data.SqlClient;
using Utilities;

namespace VELVEMEX.ShapeFramework
{
    public class ShapeLayerFault : ShapeLayer
    {
        public ShapeLayerFault(ShapeManager shape_manager, string name, DataLayerFault data_layer)
            : base(shape_manager, name, data_layer)
        {
            // Runs after the base constructor has already built and registered the layer.
            CanDrag = false;
        }

        public override bool CreateShapes()
        {
            if (base.CreateShapes())
            {
                // The cast succeeds for layers built through this constructor, which only accepts
                // DataLayerFault.
                DataLayerFault data_layer_fault = this.data_layer as DataLayerFault;
                foreach (string key in data_layer_fault.FaultInfo.Keys)
                {
                    FaultRecord info = data_layer_fault.FaultInfo[key];
                    Fault fault = new Fault(this);
                    fault.Name = info.name;
                    fault.Caption = info.name;
                    for (int i = 0; i < info.point_list.Count; ++i)
                    {
                        fault.Add(info.point_list[i]);
                    }
                }
            }
            // The base constructor ignores this result.
            return false;
        }

        public override string ToString()
        {
            return "ShapeLayerFault";
        }
    }
}
