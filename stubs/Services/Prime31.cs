// Stand-in for the Prime31 plugin namespace: Menu_MainSc has `using Prime31;` and uses nothing from it.
namespace Prime31 {
}
