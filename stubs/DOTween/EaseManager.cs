// Stand-in for DOTween's easing (DG.Tweening): the ease curves the game names, as the standard easing equations.
using System;

namespace DG.Tweening
{
    internal static class EaseManager
    {
        const float BackOvershoot = 1.70158f;

        /// <summary>
        /// Overshoot and period are fixed here, while DOTween lets each tween set them through
        /// SetEase(ease, overshoot) and SetEase(ease, amplitude, period).
        /// </summary>
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            double x = t;
            switch (ease)
            {
                case Ease.InSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InQuad: return (float)(x * x);
                case Ease.OutQuad: return (float)(1 - (1 - x) * (1 - x));
                case Ease.InCubic: return (float)(x * x * x);
                case Ease.OutCubic: return (float)(1 - Math.Pow(1 - x, 3));
                case Ease.OutQuart: return (float)(1 - Math.Pow(1 - x, 4));
                case Ease.InQuint: return (float)Math.Pow(x, 5);
                case Ease.OutQuint: return (float)(1 - Math.Pow(1 - x, 5));
                case Ease.InExpo: return (float)Math.Pow(2, 10 * (x - 1));
                case Ease.OutExpo: return (float)(1 - Math.Pow(2, -10 * x));
                case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - x * x));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (x - 1) * (x - 1));
                case Ease.OutBack:
                {
                    double s = BackOvershoot, y = x - 1;
                    return (float)(y * y * ((s + 1) * y + s) + 1);
                }
                case Ease.InOutBack:
                {
                    double s = BackOvershoot * 1.525, y = x * 2;
                    if (y < 1) return (float)(0.5 * y * y * ((s + 1) * y - s));
                    y -= 2;
                    return (float)(0.5 * (y * y * ((s + 1) * y + s) + 2));
                }
                case Ease.OutElastic:
                {
                    const double period = 0.3;
                    return (float)(Math.Pow(2, -10 * x) * Math.Sin((x - period / 4) * 2 * Math.PI / period) + 1);
                }
                case Ease.OutBounce: return (float)Bounce(x);
                default: return t;
            }
        }

        static double Bounce(double x)
        {
            const double k = 7.5625, d = 2.75;
            if (x < 1 / d) return k * x * x;
            if (x < 2 / d) { x -= 1.5 / d; return k * x * x + 0.75; }
            if (x < 2.5 / d) { x -= 2.25 / d; return k * x * x + 0.9375; }
            x -= 2.625 / d;
            return k * x * x + 0.984375;
        }
    }
}
