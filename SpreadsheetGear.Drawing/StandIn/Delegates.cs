// The paint step GradientBrushBase wraps in its transform (PaintWithRect, PaintWithTransform): its callers pass lambdas.
internal delegate void PaintStep();
