/*
 * Records shape and layer edits so they can be undone and redone. UndoManager.StoreChange wraps a
 * Shape, a ShapeLayer or a List<Shape> in a ShapeChange, ShapeLayerChange or ShapesChange. Each
 * change holds the object, the snapshot left by its previous store (UndoShape or UndoShapeLayer)
 * and a clone of its current state. Undo moves the newest change onto the redo list and reverses
 * it; Redo moves it back and reapplies it. Update steps retake the snapshot, so the next stored
 * change starts from the state now shown.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace VELVEMEX.ShapeFramework
{
    /// <summary>
    /// 用于撤销的类
    /// </summary>
    public abstract class UndoChange
    {
        /// <summary>
        /// 操作
        /// </summary>
        public enum Operation
        {
            /// <summary>
            /// 插入
            /// </summary>
            Insert,

            /// <summary>
            /// 删除
            /// </summary>
            Delete,

            /// <summary>
            /// 更改
            /// </summary>
            Update
        }
        /// <summary>
        /// Decides what Undo and Redo do: Insert and Delete remove or add the object, and Update
        /// copies a saved state into it.
        /// </summary>
        public Operation operation;

        public abstract void Undo();

        public abstract void Redo();
    }

    /// <summary>
    /// 图形内容被更改后用于恢复的类
    /// </summary>
    public class ShapeChange : UndoChange
    {
        /// <summary>
        /// 后一个Undo以前的状态
        /// </summary>
        public Shape current_shape;

        /// <summary>
        /// 新的状态
        /// </summary>
        public Shape new_shape;

        /// <summary>
        /// 前一个Undo的状态
        /// </summary>
        public Shape old_shape;

        public ShapeChange(Operation operation, Shape current_shape, Shape new_shape, Shape old_shape)
        {
            this.operation = operation;
            this.current_shape = current_shape;
            this.new_shape = new_shape;
            this.old_shape = old_shape;
        }

        public override void Undo()
        {
            switch (operation)
            {
                case Operation.Insert:
                    current_shape.ShapeLayer.Remove(current_shape);
                    break;
                case Operation.Delete:
                    current_shape.ShapeLayer.Add(current_shape);
                    break;
                case Operation.Update:
                    // A first Update with no earlier snapshot has nothing to go back to, so Undo
                    // leaves the shape unchanged.
                    if (old_shape != null)
                    {
                        // The state goes back into current_shape, the object that sits in the
                        // layer. The snapshot is then retaken, so a later StoreChange uses this
                        // restored state as its old state.
                        current_shape.Copy(old_shape);
                        current_shape.UndoShape = current_shape.Clone();
                    }
                    break;
            }
        }

        public override void Redo()
        {
            switch (operation)
            {
                case Operation.Insert:
                    current_shape.ShapeLayer.Add(current_shape);
                    break;
                case Operation.Delete:
                    current_shape.ShapeLayer.Remove(current_shape);
                    break;
                case Operation.Update:
                    // No null check is needed here, because StoreChange always sets new_shape to a
                    // clone.
                    current_shape.Copy(new_shape);
                    current_shape.UndoShape = current_shape.Clone();
                    break;
            }
        }
    }

    /// <summary>
    /// 批量改变图形的类
    /// </summary>
    public class ShapesChange : UndoChange
    {
        private List<UndoChange> change_list;

        public List<UndoChange> ChangeList
        {
            get
            {
                // The list is created on first access, so it is never null unless null is
                // assigned.
                if (change_list == null)
                {
                    change_list = new List<UndoChange>();
                }

                return change_list;
            }
            set
            {
                change_list = value;
            }
        }

        public override void Undo()
        {
            // Undo and Redo both run the children from first to last.
            for (int i = 0; i < ChangeList.Count; i++)
            {
                UndoChange change = ChangeList[i];
                change.Undo();
            }
        }

        public override void Redo()
        {
            for (int i = 0; i < ChangeList.Count; i++)
            {
                UndoChange change = ChangeList[i];
                change.Redo();
            }
        }
    }

    /// <summary>
    /// 图层内容被更改后用于恢复的类
    /// </summary>
    public class ShapeLayerChange : UndoChange
    {
        /// <summary>
        /// 后一个Undo以前的状态
        /// </summary>
        public ShapeLayer current_shape_layer;

        /// <summary>
        /// 前一个Undo的状态
        /// </summary>
        public ShapeLayer old_shape_layer;

        /// <summary>
        /// 新的状态
        /// </summary>
        public ShapeLayer new_shape_layer;

        /// <summary>
        /// The argument order differs from ShapeChange: here the old state comes before the new
        /// one.
        /// </summary>
        public ShapeLayerChange(Operation operation, ShapeLayer current_shape_layer, ShapeLayer old_shape_layer, ShapeLayer new_shape_layer)
        {
            this.operation = operation;
            this.current_shape_layer = current_shape_layer;
            this.old_shape_layer = old_shape_layer;
            this.new_shape_layer = new_shape_layer;
        }

        public override void Undo()
        {
            switch (operation)
            {
                case Operation.Insert:
                    // Layers are added and removed through their ShapeManager, just as shapes go
                    // through their ShapeLayer.
                    current_shape_layer.ShapeManager.Remove(current_shape_layer);
                    break;
                case Operation.Delete:
                    current_shape_layer.ShapeManager.Add(current_shape_layer);
                    break;
                case Operation.Update:
                    if (old_shape_layer != null)
                    {
                        current_shape_layer.Copy(old_shape_layer);
                        current_shape_layer.UndoShapeLayer = current_shape_layer.Clone();
                    }
                    break;
            }
        }

        public override void Redo()
        {
            switch (operation)
            {
                case Operation.Insert:
                    current_shape_layer.ShapeManager.Add(current_shape_layer);
                    break;
                case Operation.Delete:
                    current_shape_layer.ShapeManager.Remove(current_shape_layer);
                    break;
                case Operation.Update:
                    current_shape_layer.Copy(new_shape_layer);
                    current_shape_layer.UndoShapeLayer = current_shape_layer.Clone();
                    break;
            }
        }
    }

    public class UndoManager
    {
        private ShapeManager shape_manager;

        /// <summary>
        /// Cap on stored undo steps: once reached, StoreChange drops the oldest, so with 50 the
        /// 51st store removes the first.
        /// </summary>
        private int undo_max_count = 50;

        private List<UndoChange> undo_stack;

        private List<UndoChange> redo_stack;

        public ShapeManager ShapeManager
        {
            get { return shape_manager; }
        }

        public int UndoMaxCount
        {
            get { return undo_max_count; }
            set { undo_max_count = value; }
        }

        public List<UndoChange> UndoStack
        {
            get
            {
                if (undo_stack == null)
                {
                    // Created lazily; the capacity is only an initial size, and the cap itself is
                    // enforced in StoreChange.
                    undo_stack = new List<UndoChange>(undo_max_count);
                }

                return undo_stack;
            }
        }

        public List<UndoChange> RedoStack
        {
            get
            {
                if (redo_stack == null)
                {
                    redo_stack = new List<UndoChange>(undo_max_count);
                }

                return redo_stack;
            }
        }

        public UndoManager(ShapeManager shape_manager)
        {
            this.shape_manager = shape_manager;
        }

        /// <summary>
        /// 保存操作。所有需要undo还原的操作都由此方法执行，包括增加、删除、更改
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="o">要操作的对象</param>
        public void StoreChange(UndoChange.Operation operation, object o)
        {
            // Call this after the change is applied. new_shape is the state at this call and
            // old_shape the snapshot from the previous call, so undoing an Update returns to the
            // state of that earlier call.
            UndoChange change = null;

            if (o is Shape)
            {
                Shape current_shape = o as Shape;

                Shape old_shape = null;

                if (current_shape.UndoShape != null)
                {
                    old_shape = current_shape.UndoShape;
                }

                Shape new_shape = current_shape.Clone();

                change = new ShapeChange(operation, current_shape, new_shape, old_shape);

                // The snapshot for the next call is a separate clone from new_shape.
                current_shape.UndoShape = current_shape.Clone();
            }
            else if (o is ShapeLayer)
            {
                ShapeLayer cur_shape_layer = o as ShapeLayer;

                ShapeLayer old_shape_layer = null;

                if (cur_shape_layer.UndoShapeLayer != null)
                {
                    old_shape_layer = cur_shape_layer.UndoShapeLayer;
                }

                ShapeLayer new_shape_layer = cur_shape_layer.Clone();

                change = new ShapeLayerChange(operation, cur_shape_layer, old_shape_layer, new_shape_layer);

                cur_shape_layer.UndoShapeLayer = cur_shape_layer.Clone();
            }
            else if (o is List<Shape>)
            {
                // A list becomes a single ShapesChange, so the whole group is undone and redone in
                // one step.
                change = new ShapesChange();

                List<Shape> shapes = o as List<Shape>;

                for (int i = 0; i < shapes.Count; i++)
                {
                    Shape current_shape = shapes[i];

                    Shape old_shape = null;

                    if (current_shape.UndoShape != null)
                    {
                        old_shape = current_shape.UndoShape;
                    }

                    Shape new_shape = current_shape.Clone();

                    UndoChange tmpchange = new ShapeChange(operation, current_shape, new_shape, old_shape);

                    current_shape.UndoShape = current_shape.Clone();

                    (change as ShapesChange).ChangeList.Add(tmpchange);
                }
            }

            if (UndoStack.Count >= undo_max_count)
            {
                UndoStack.RemoveAt(0);
            }

            this.UndoStack.Add(change);

            // A new change empties the redo list, since those steps followed a state that is now
            // gone.
            this.RedoStack.Clear();

            shape_manager.Manager.MainForm.ToolContainer.UpdateUndoRedoButtons();
        }

        public bool CanRedo()
        {
            return (RedoStack.Count >= 1);
        }

        public bool CanUndo()
        {
            return (UndoStack.Count >= 1);
        }

        public UndoChange GetUndo()
        {
            if (this.UndoStack.Count >= 1)
            {
                // The newest entry is the last one; moving it to the redo list before returning it
                // lets Redo replay it.
                UndoChange uc = this.UndoStack[this.UndoStack.Count - 1];

                UndoStack.RemoveAt(this.UndoStack.Count - 1);

                this.RedoStack.Add(uc);

                return uc;
            }

            return null;
        }

        public UndoChange GetRedo()
        {
            if (RedoStack.Count >= 1)
            {
                UndoChange uc = RedoStack[RedoStack.Count - 1];

                RedoStack.RemoveAt(RedoStack.Count - 1);

                this.UndoStack.Add(uc);

                return uc;
            }

            return null;
        }

        public void Undo()
        {
            UndoChange uc = GetUndo();

            if (uc != null)
            {
                uc.Undo();

                // Undo clears the selection before refreshing the tree and buttons; Redo does not.
                shape_manager.ClearSelectShape();

                shape_manager.Manager.MainForm.UpdateShapeLayerTreeList();

                shape_manager.Manager.MainForm.ToolContainer.UpdateUndoRedoButtons();
            }
        }

        public void Redo()
        {
            UndoChange uc = GetRedo();

            if (uc != null)
            {
                uc.Redo();

                shape_manager.Manager.MainForm.UpdateShapeLayerTreeList();

                shape_manager.Manager.MainForm.ToolContainer.UpdateUndoRedoButtons();
            }
        }
    }
}
