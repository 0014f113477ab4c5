/// <summary>
/// A pooled star: touching it is safe, and it is collected.
/// </summary>
public class ObjStar : ObjBase
{
    public void Collect()
    {
        if (Game.Instance)
        {
            Game.Instance.IncStars(1);
            Game.Instance.CollectStar();

            if (UIInGameMenu.Instance)
            {
                UIInGameMenu.Instance.UpdateScore(Game.Instance.StarScore);
            }
        }

        DisableObj();
    }

    public override bool CanTouch()
    {
        return true;
    }
}
