// Boost slot button on the main menu: the same one-frame pulse as Menu_BtnSc.
public class Menu_BoostBuildBtn : Menu_BtnSc
{
}
